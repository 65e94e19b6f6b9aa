/*
 * Plays timed command lists against an Animator. Each StateCommands entry is bound by name to an
 * animator state, and its commands create, reparent, toggle or delete prefabs, or move the main
 * camera, once playback reaches their frame. At play time, Awake hands this controller to each
 * ProductionStateMachineBehaviour on the Animator, and their state-enter callbacks call
 * OnStateEnter to choose and rewind a list. Created objects stay in mObjects by ID across states.
 * In edit mode, with Sort ticked, Update instead keeps each list ordered by Frame and recomputes
 * Delta.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ST;

[ExecuteInEditMode]
public class ProductionController : MonoBehaviour
{
    public enum CommandType
    {
        SET_CAMERA = 0,
        CREATE_OBJECT = 1,
        ATTACH_OBJECT = 2,
        DELETE_OBJECT = 3,
        SET_ENAMBLE = 4,
    }

    [Serializable]
    public class StateCommands
    {
        public string Name;
        public List<Command> Commands;
    }

    [Serializable]
    public class Command
    {
        public bool IsEnable;
        public float Frame = 0.0f;
        public float Delta = 0.0f;
        public CommandType Type = CommandType.SET_CAMERA;
        public string ID;
        public string Path;
        public string TargetId;
        public Transform TargetTransform;

        public Vector3 Position;
        public Vector3 EulerAngles;
    }
    public Camera MainCamera;
    public Animator Animator;
    public string BundlePath;

    public bool Sort;
    public List<StateCommands> CommandList;

    private StateCommands mCurrentCommands;
    /// <summary>
    /// Index of the next command to run; it is reset only on state entry, so each command fires
    /// once per entry.
    /// </summary>
    private int mCurrentIndex = 0;
    /// <summary>
    /// Objects made by CREATE_OBJECT, keyed by command ID, kept until a DELETE_OBJECT removes them.
    /// </summary>
    private Dictionary<string, Transform> mObjects;

    public void OnStateEnter(Animator iAnimator, AnimatorStateInfo iStateInfo)
    {
        // Cleared before the animator check, so an entry reported for another animator also stops
        // the running list.
        mCurrentCommands = null;
        mCurrentIndex = 0;

        if (iAnimator != Animator)
            return;

        foreach (StateCommands iCommands in CommandList)
        {
            // The first list whose Name matches the entered state is used; if none matches, no
            // commands run in that state.
            if (iStateInfo.IsName(iCommands.Name))
            {
                mCurrentCommands = iCommands;
                break;
            }
        }
    }

    void Awake()
    {
        mCurrentCommands = null;
        mCurrentIndex = 0;
        mObjects = new Dictionary<string, Transform>();

        if (Application.isPlaying)
        {
            ProductionStateMachineBehaviour[] behaviours = Animator.GetBehaviours<ProductionStateMachineBehaviour>();
            foreach (ProductionStateMachineBehaviour iStateMachineBehaviour in behaviours)
            {
                iStateMachineBehaviour.SetController(this);
            }
        }
    }

    void Update()
    {
        if (!Application.isPlaying)
        {
            if (Sort)
            {
                foreach (StateCommands iStateCommands in CommandList)
                {
                    // Rebuilds the list by insertion: each command goes before the first one with
                    // a strictly greater Frame, so equal frames keep their relative order.
                    Command[] commands = iStateCommands.Commands.ToArray();
                    iStateCommands.Commands.Clear();

                    foreach (Command iCommand in commands)
                    {
                        int index = 0;
                        for ( ; index < iStateCommands.Commands.Count; ++index)
                        {
                            if (iCommand.Frame < iStateCommands.Commands[index].Frame)
                                break;
                        }

                        iStateCommands.Commands.Insert(index, iCommand);
                    }

                    Command prevCommand = null;
                    foreach (Command iCommand in iStateCommands.Commands)
                    {
                        // Frames 0, 30 and 45 give deltas 0, 30 and 15.
                        iCommand.Delta = ((prevCommand != null) ? iCommand.Frame - prevCommand.Frame : 0);
                        prevCommand = iCommand;
                    }
                }
            }

            return;
        }

        if (Animator == null)
            return;

        if (mCurrentCommands == null)
            return;

        AnimatorStateInfo stateInfo = Animator.GetCurrentAnimatorStateInfo(0);

        // If the current layer-0 state no longer matches the chosen list, an error is logged and
        // no commands run this frame.
        if (!stateInfo.IsName(mCurrentCommands.Name))
        {
            DebugLog.Error("WTF!!");
            return;
        }

        // Elapsed seconds times 60 gives a 60-per-second frame count; a 2 s state at
        // normalizedTime 0.5 is at frame 60.
        float progress = (stateInfo.normalizedTime * stateInfo.length);
        float frame = progress * 60.0f;

        List<Command> commandList = mCurrentCommands.Commands;
        // Several commands can fire in one Update. A command with a later Frame stops the loop and
        // holds back everything after it, which is why the list must be sorted.
        while (mCurrentIndex < commandList.Count)
        {
            Command iCommand = commandList[mCurrentIndex];
            if (iCommand.Frame > frame)
                break;

            Transform attachTarget;
            switch (iCommand.Type)
            {
                case CommandType.SET_ENAMBLE:
                    {
                        Transform setTarget = iCommand.TargetTransform;

                        // When ID is registered, Path is walked from that object one segment at a
                        // time ("Arm/Hand" finds Arm, then its child Hand); otherwise
                        // TargetTransform is used as is.
                        if (mObjects.ContainsKey(iCommand.ID))
                        {
                            string[] pathList = iCommand.Path.Split('/');
                            setTarget = mObjects[iCommand.ID];
                            foreach (string path in pathList)
                            {
                                setTarget = setTarget.FindChild(path);
                            }
                        }

                        setTarget.gameObject.SetActive(iCommand.IsEnable);
                    }
                    break;

                case CommandType.SET_CAMERA:
                    {
                        if (MainCamera != null)
                        {
                            attachTarget = MainCamera.transform;
                            Transform setTarget = iCommand.TargetTransform;

                            if (mObjects.ContainsKey(iCommand.TargetId))
                            {
                                string[] pathList = iCommand.Path.Split('/');
                                setTarget = mObjects[iCommand.TargetId];
                                foreach (string path in pathList)
                                {
                                    setTarget = setTarget.FindChild(path);
                                }
                            }

                            // With worldPositionStays false, Position and EulerAngles are applied
                            // relative to the new parent.
                            attachTarget.SetParent(setTarget, false);
                            attachTarget.localPosition = iCommand.Position;
                            attachTarget.localRotation = Quaternion.Euler(iCommand.EulerAngles);
                        }
                    }
                    break;

                case CommandType.CREATE_OBJECT:
                    {
                        // Plain concatenation: BundlePath "Prefab/" and Path "Fx" give
                        // "Prefab/Fx.prefab".
                        GameObject bundleObject = ResourceManager.Instance.Create(BundlePath + iCommand.Path + ".prefab", false) as GameObject;
                        bundleObject.SetActive(iCommand.IsEnable);

                        bundleObject.transform.position = iCommand.Position;
                        bundleObject.transform.eulerAngles = iCommand.EulerAngles;

                        // Dictionary.Add throws on an ID that is already registered, so an ID can
                        // be reused only after DELETE_OBJECT.
                        mObjects.Add(iCommand.ID, bundleObject.transform);
                    }
                    break;

                case CommandType.ATTACH_OBJECT:
                    {
                        Transform target;
                        // TargetTransform replaces the registered object only when TargetId is
                        // found, and Path is walked from whichever is chosen. If TargetId is
                        // missing, target is left null and the object is moved to the scene root.
                        if (mObjects.TryGetValue(iCommand.TargetId, out target))
                        {
                            if (iCommand.TargetTransform != null)
                                target = iCommand.TargetTransform;

                            string[] pathList = iCommand.Path.Split('/');
                            foreach (string path in pathList)
                            {
                                target = target.transform.FindChild(path);
                            }
                        }

                        Transform attachBundle;
                        if (mObjects.TryGetValue(iCommand.ID, out attachBundle))
                        {
                            attachBundle.SetParent(target, false);
                            attachBundle.localPosition = iCommand.Position;
                            // The world rotation set here is overwritten by the local rotation on
                            // the next line.
                            attachBundle.eulerAngles = iCommand.EulerAngles;
                            attachBundle.localRotation = Quaternion.Euler(iCommand.EulerAngles);
                        }
                    }
                    break;

                case CommandType.DELETE_OBJECT:
                    {
                        Transform target;
                        if(mObjects.TryGetValue(iCommand.ID, out target))
                        {
                            // The ID is also removed from mObjects, so later commands no longer
                            // find the object and the ID can be created again.
                            ST.Unity.DestroyGameObject<Transform>(ref target);
                            mObjects.Remove(iCommand.ID);
                        }
                    }
                    break;
            }

            mCurrentIndex++;
        }
    }
}
