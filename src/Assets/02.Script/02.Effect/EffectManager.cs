/*
 * Singleton that spawns, places and recycles effect prefabs by name. Awake fills a name-to-path
 * dictionary once, and _CreateEffect uses it to create instances through ResourceManager and track
 * them in the alive list. refreshLayer must run in each scene before spawning, because every
 * placement helper reads the layer numbers and root objects it caches. The ActiveEffectBy methods
 * adjust the layer and position from the effect's EffectController settings, attach the object
 * under the matching effect root and call Play. Update then releases each tracked effect once it
 * goes inactive. Helpers for damage numbers, combo, score, hit messages and game over are built on
 * these.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class EffectManager : SingletoneMonobehaviour<EffectManager> {
    /// <summary>
    /// Effects created by _CreateEffect; Update scans it every frame and releases or drops finished
    /// entries. Awake replaces any serialized contents with an empty list.
    /// </summary>
    [SerializeField]
    List<GameObject> _lstAliveEffect;

    //Effect Layer Caching.
    private int _nUIEffectLayer;
    private int _nPopupEffectLayer;
    private int _nIngameEffectLayer;
    private int _nUILayer;

    //Effect Layer Root Caching.
    private GameObject _objUIEffectLayer;
    private GameObject _objPopupEffectLayer;

    private GameObject _objUILayer;
    private GameObject _objPopupLayer;
    private GameObject _objIngameLayer;
    private GameObject _objEffectLayer;

    /// <summary>
    /// Child of the in-game effect root that receives effects containing a CanvasRenderer; set only
    /// in in-game scenes.
    /// </summary>
    private GameObject _objEffectCanvasLayer = null;

    /// <summary>
    /// SortLayer on the UI effect root; the helpers below register spawned effects with it under
    /// fixed slot numbers 0 to 5.
    /// </summary>
    private SortLayer mUiEffectSortLayer;

    /// <summary>
    /// Maps a prefab name without extension to the path ResourceManager.Create expects.
    /// </summary>
    Dictionary<string, string> _dicEffectPath = new Dictionary<string, string>();
    /// <summary>
    /// Set in Awake to the Bundle_Resources folder; Effect_Search strips it from full paths to make
    /// relative ones.
    /// </summary>
    string base_path;

    GameObject mInGameUILayer;

    public string strDamageEffect         = "prefab_ani_eff_damagefont";
    public string strCutInEffect = "prefab_eff_ui_cutscene";
    public string strEffStageName = "prefab_eff_ui_stagetitle";

    /// <summary>
    /// Cached after the first PushComboNum so that later calls reuse one combo effect;
    /// ClearComboNum resets it.
    /// </summary>
    private ComboEffectController _comboController = null;

    public string mBallDamageFontPath = "prefab_ani_eff_damagefontAlly";

    /// <summary>
    /// Score and bonus controllers are also cached on first use, and nothing in this class clears
    /// them.
    /// </summary>
    private ScoreEffectController ScoreEffectController = null;

	private ScoreBonusController ScoreBonusController = null;

    /// <summary>
    /// Recursively scans a folder on disk with System.IO, so it depends on the project folder being
    /// present. For each file whose name does not contain .meta, the key is the name with .prefab
    /// removed and the value is the full path relative to base_path. Example:
    /// .../Bundle_Resources/Prefab/Effect/Hit/prefab_eff_ui_hit.prefab becomes key
    /// prefab_eff_ui_hit and value Prefab/Effect/Hit/prefab_eff_ui_hit.prefab. Add throws if two
    /// folders hold files with the same name.
    /// </summary>
    void Effect_Search(string path)
    {
        string[] files = System.IO.Directory.GetFiles(path);
        string[] dirs = System.IO.Directory.GetDirectories(path);

        foreach( string file in files)
        {
            string Filename = System.IO.Path.GetFileName(file);
            if (Filename.Contains(".meta"))
                continue;

            string Key = System.IO.Path.GetFullPath(file);
            // GetFullPath can return backslashes, while base_path is built from
            // Application.dataPath with forward slashes; without this step the next Replace would
            // not match.
            Key = Key.Replace("\\", "/");
            Key = Key.Replace(base_path, string.Empty);
            _dicEffectPath.Add(Filename.Replace(".prefab", string.Empty), Key);
        }

        foreach (string dir in dirs )
        {
            string CurrentPath = System.IO.Path.GetFullPath(dir);
            Effect_Search( CurrentPath );
        }
    }

    /// <summary>
    /// Reads the Txt/Prefab_List text asset one line at a time. Each line is a name and a path
    /// separated by one space, and only paths containing Prefab/Effect are kept. Reading stops at
    /// the first empty line or at the end of the file, so entries after a blank line are lost. A
    /// line with no space throws at pathitem[1], and a repeated name throws from Add.
    /// </summary>
    public void Load_Text_Prefab_Path()
    {
        TextAsset PathFile = Resources.Load("Txt/Prefab_List") as TextAsset;
        System.IO.StreamReader reader = new System.IO.StreamReader(new System.IO.MemoryStream(PathFile.bytes));

        while (true)
        {
            string line = reader.ReadLine();
            if (string.IsNullOrEmpty(line))
                break;

            string[] pathitem = line.Split(' ');
            if (pathitem[1].Contains("Prefab/Effect"))
            {
                _dicEffectPath.Add(pathitem[0], pathitem[1]);
            }
        }

        reader.Close();   
    }

    /// <summary>
    /// The DisableBundles setting chooses the source. Because both branches check Count == 0, the
    /// dictionary is filled only once and a later call cannot re-add keys and throw.
    /// </summary>
    void _InitEffectDictionary()
    {
        if (BumperSettings.GetInstance().DisableBundles)
        {
            if (_dicEffectPath.Count == 0)
            {
                Effect_Search(Application.dataPath + "/Bundle_Resources/Prefab/Effect");
            }
        }
        else
        {
            if (_dicEffectPath.Count == 0)
            {
                Load_Text_Prefab_Path();
            }
        }
    }

    public Transform GetInGameUILayer()
    {
        return mInGameUILayer.transform;
    }

    /// <summary>
    /// Returns an empty string for an unknown name instead of throwing.
    /// </summary>
    public string GetEffectPath( string effectName)
    {
        if (_dicEffectPath.ContainsKey(effectName) == false)
            return string.Empty;

        return _dicEffectPath[effectName];
    }

    protected override void Awake()
    {
        // Must be set before _InitEffectDictionary, because Effect_Search removes this prefix from
        // every path it stores.
        base_path = Application.dataPath + "/Bundle_Resources/";
        _InitEffectDictionary();

        _lstAliveEffect = new List<GameObject>();
    }

    /// <summary>
    /// Call this after a scene's layer roots exist and before any effect is spawned in that scene.
    /// Clearing the alive list drops tracking without releasing the objects. The in-game roots are
    /// looked up only when SceneControl reports IN_GAME; in other scenes they keep whatever an
    /// earlier call stored.
    /// </summary>
    public void refreshLayer()
    {
        _lstAliveEffect.Clear();

        _nUIEffectLayer = LayerMask.NameToLayer("UI Effect");
        _nPopupEffectLayer = LayerMask.NameToLayer("Popup Effect");
        _nIngameEffectLayer = LayerMask.NameToLayer("Default");
        _nUILayer = LayerMask.NameToLayer("UI");

        _objUIEffectLayer = GameObject.Find("UI Effect Layer");
        _objPopupEffectLayer = GameObject.Find("Popup Effect Layer");

        _objUILayer = GameObject.Find("UI Layer");
        _objPopupLayer = GameObject.Find("PopUp Layer");

        mInGameUILayer = GameObject.Find("InGameUILayer");

        if (_objUIEffectLayer != null)
        {
            mUiEffectSortLayer = _objUIEffectLayer.GetComponent<SortLayer>();
        }

        if (SceneControl.Instance.sceneState == SceneState.IN_GAME)
        {
            _objIngameLayer = GameObject.Find("InGameLayer");
            _objEffectLayer = GameObject.Find("Ingame Effect Layer");

            // An in-game scene must contain Ingame Effect Layer with a child named EffectCanvas,
            // or this line throws.
            _objEffectCanvasLayer = _objEffectLayer.transform.FindChild("EffectCanvas").gameObject;
        }
    }

    void Update()
    {
        // Iterates backward so that RemoveAt does not skip the next entry. An effect counts as
        // finished once it is inactive. If its EffectController has IsDestory set, Release is
        // called with true; otherwise the one-argument Release is used. Null entries are only
        // removed from the list.
        for (int i = _lstAliveEffect.Count - 1; i >= 0; i--)
        {
            GameObject temp = _lstAliveEffect[i];
            if (temp != null)
            {
                if (temp.activeSelf == false)
                {
                    EffectController tempCompt = temp.GetComponent<EffectController>();
                    if(tempCompt != null && tempCompt.IsDestory == true)
                    {
                        _lstAliveEffect.RemoveAt(i);
                        ResourceManager.Instance.Release(temp, true);
                    }
                    else
                    {
                        _lstAliveEffect.RemoveAt(i);
                        ResourceManager.Instance.Release(temp);
                    }
                }
            }
            else
            {
                _lstAliveEffect.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Spawns the stage title at the origin of the UI effect root and writes the name into its
    /// first Text child. It does nothing further if either the prefab or the Text is missing.
    /// </summary>
    public void ActiveStageName(string strStageName, Action actFinish)
    {
        GameObject objTempEffect = ActiveEffectByLocalPosition(strEffStageName, _nUIEffectLayer, Vector3.zero, actFinish);
        if (objTempEffect == null)
            return;

        Text textStageName = objTempEffect.GetComponentInChildren<Text>();
        if (textStageName == null)
            return;

        textStageName.text = strStageName;
    }

    public void ActiveCutin(Sprite texBall, int aBallID, Action actFinish)
    {
        if (texBall == null)
            return;

        // The UI layer maps to the UI Effect root in _LinkTransform; the object is then
        // re-parented under UI Layer at z 20, and actFinish goes both to Play and to setTexture.
        GameObject objTempEffect = ActiveEffectByLocalPosition(strCutInEffect, _nUILayer, Vector3.zero, actFinish);
        if (objTempEffect == null)
        {
            return;
        }

        objTempEffect.transform.parent = GameObject.Find("UI Layer").transform;
        objTempEffect.transform.localPosition = new Vector3(0.0f, 0.0f, 20.0f);
        SkillCutSceneController cutSceneController = objTempEffect.GetComponent<SkillCutSceneController>();
        cutSceneController.setTexture(texBall, aBallID, actFinish);
    }

    /// <summary>
    /// Chooses the ally-ball damage prefab when isDamageBall is true and the normal damage font
    /// otherwise. It spawns through the in-game-layer overload, registers the effect in sort slot
    /// 5, shortens LifeTime to 1 second and passes the number and flags to DamageFontController.
    /// mUiEffectSortLayer must already be set by refreshLayer.
    /// </summary>
    public void PushDamageNum(Vector3 iPosition, int iDamageValue, bool iIsCritical, bool iIsHeal, bool isDamageBall)
    {
        Vector3 tempPosition = iPosition;
        string effectName = string.Empty;

        if(isDamageBall == true)
        {
            effectName = mBallDamageFontPath;
        }
        else
        {
            effectName = strDamageEffect;
        }

        GameObject objTempEffect = ActiveEffectByLocalPosition(effectName, tempPosition);
        if( objTempEffect == null)
            return;

        mUiEffectSortLayer.SetObject(5, objTempEffect);
        EffectController conTemp = objTempEffect.GetComponent<EffectController>();
        if( conTemp != null)
        {
            conTemp.LifeTime = 1.0f;
        }

        DamageFontController comEffect = objTempEffect.GetComponent<DamageFontController>();
        if (comEffect != null)
        {
            comEffect.SetDamageValue(iDamageValue, iIsCritical, iIsHeal);
        }
    }

    /// <summary>
    /// A null damage is ignored; this path never marks the number as a heal.
    /// </summary>
    public void PushDamageNum(Vector3 iPosition, Damage damage, bool isDamageBall)
    {
        if (damage == null)
            return;

        PushDamageNum(iPosition, damage.Value, damage.IsCritical, false, isDamageBall);
    }

    /// <summary>
    /// The first call spawns the combo effect, moves its RectTransform anchor to
    /// mComboEffectPosition (400, -640) and caches the controller. Later calls only set the number
    /// and replay the add animation.
    /// </summary>
    public void PushComboNum(int value)
    {
        if (_comboController == null)
        {
            GameObject objComboEffect = ActiveEffectByLocalPosition("prefab_ui_eff_combo", Vector3.zero);
            if (objComboEffect == null)
                return;

            RectTransform comboRectTransform = objComboEffect.transform as RectTransform;
            comboRectTransform.anchoredPosition = this.mComboEffectPosition;

            _comboController = objComboEffect.GetComponent<ComboEffectController>();

        }

        if (_comboController != null)
        {
            _comboController.SetComboNum(value);
            _comboController.PlayAddComboAnimation();
        }
    }


    /// <summary>
    /// Spawns the score effect once, in sort slot 1. Every call then re-initializes the cached
    /// controller with the new value and fixed positions.
    /// </summary>
    public void CreateScore(ulong iValue)
    {
        if (this.ScoreEffectController == null)
        {
			GameObject mScoreEffect = ActiveEffectByLocalPosition("prefab_eff_ui_Score", Vector3.zero);
			if (mScoreEffect == null)
				return;

            mUiEffectSortLayer.SetObject(1, mScoreEffect);
			
			this.ScoreEffectController = mScoreEffect.GetComponent<ScoreEffectController>();
		}
		if (this.ScoreEffectController != null)
		{
			// The Vector3 converts implicitly to Vector2, so its z component is dropped.
			Vector2 sPos = new Vector3 (-20, 591, 0);
			this.ScoreEffectController.Initialize (iValue, new Vector2 (0, 450), sPos);
        }
    }

	/// <summary>
	/// Values below 2 show nothing; for example, a bonus of 1 returns at once. Otherwise the bonus
	/// effect is spawned once, in sort slot 0, and re-initialized on each call.
	/// </summary>
	public void CreateScoreBonus(int iValue)
    {
        if (iValue < 2)
            return;

        if (this.ScoreBonusController == null)
		{
			GameObject mScoreBonusEffect = ActiveEffectByLocalPosition("prefab_eff_ui_ScoreBonus", Vector3.zero);
			if (mScoreBonusEffect == null)
				return;

            mUiEffectSortLayer.SetObject(0, mScoreBonusEffect);
			this.ScoreBonusController = mScoreBonusEffect.GetComponent<ScoreBonusController>();
		}
		if (this.ScoreBonusController != null)
		{
			this.ScoreBonusController.Initialize (iValue, new Vector2 (0, 450), new Vector2 (0, 450));
        }
    }

    /// <summary>
    /// Both End methods do nothing when no controller was cached, and they keep the cached
    /// reference afterward.
    /// </summary>
    public void ScoreEnd()
    {
        if (this.ScoreEffectController == null)
        {
            return;
        }
        this.ScoreEffectController.End();
    }

	public void ScoreBonusEnd()
	{
		if (this.ScoreBonusController == null)
		{
			return;
		}
		this.ScoreBonusController.End();
	}

    /// <summary>
    /// Clearing and then nulling the reference makes the next PushComboNum spawn a fresh combo
    /// effect.
    /// </summary>
    public void ClearComboNum()
    {
        if (_comboController != null && _comboController.gameObject != null)
        {
            _comboController.Clear();
            _comboController = null;
        }
    }

    public void ShowCriticalMessage(Vector3 iPosition)
    {
        GameObject objCriticalEffect = ActiveEffectByLocalPosition("prefab_eff_ui_critical", iPosition);
        
        if (objCriticalEffect == null)
            return;

        // Added to the world position after local placement, so the shift is in the units of
        // whichever root the effect was attached to.
        objCriticalEffect.transform.position += new Vector3(-55, 90, 0);

        mUiEffectSortLayer.SetObject(3, objCriticalEffect);

        EffectController conTemp = objCriticalEffect.GetComponent<EffectController>();
        if (conTemp != null)
        {
            conTemp.LifeTime = 1.0f;
        }
    }

    public void ShowSnipingMessage(Vector3 iPosition)
    {
        GameObject snipingEffect = ActiveEffectByLocalPosition("prefab_eff_ui_sniping", iPosition);

        if (snipingEffect == null)
            return;

        // Sort slot 2; the same (110, -70) world shift as the hit message.
        mUiEffectSortLayer.SetObject(2, snipingEffect);

        snipingEffect.transform.position += new Vector3(110, -70, 0);

        EffectController itemEffectController = snipingEffect.GetComponent<EffectController>();
        if (itemEffectController != null)
        {
            itemEffectController.LifeTime = 1;
        }
    }

    public void ShowHitWeaknessMessage(int iWeakType, Vector3 iPosition) {
        GameObject snipingEffect = ActiveEffectByLocalPosition("prefab_eff_ui_weakness", iPosition);

        if (snipingEffect == null)
            return;

        // Sort slot 4; iWeakType is passed on to WeaknessEffectController, whose name table
        // accepts only 0 to 7.
        mUiEffectSortLayer.SetObject(4, snipingEffect);

        WeaknessEffectController weakController = snipingEffect.GetComponent<WeaknessEffectController>();
        if (weakController != null) {
            weakController.Initialize (iWeakType);
        }

        EffectController itemEffectController = snipingEffect.GetComponent<EffectController>();
        if (itemEffectController != null)
        {
            itemEffectController.LifeTime = 0.75f;
        }
    }

    /// <summary>
    /// Unlike the other messages, the hit effect is not registered with the sort layer.
    /// </summary>
    public void ShowHitMessage(Vector3 iPosition)
    {
        GameObject hitEffect = ActiveEffectByLocalPosition("prefab_eff_ui_hit", iPosition);

        if (hitEffect == null)
            return;
        
        hitEffect.transform.position += new Vector3(110, -70, 0);

        EffectController itemEffectController = hitEffect.GetComponent<EffectController>();
        if (itemEffectController != null)
        {
            itemEffectController.LifeTime = 0.75f;
        }
    }

    GameOverController mGameOverObject;

    /// <summary>
    /// Spawns the game-over effect and boots its controller only while no controller is cached.
    /// Nothing here clears mGameOverObject, so repeat calls do nothing while it is non-null.
    /// </summary>
    public void CreateGameOver()
    {
        if(mGameOverObject == null)
        {
            GameObject mGameOverEffect = ActiveEffectByLocalPosition("prefab_eff_ui_GameOver", Vector3.zero);
            if (mGameOverEffect == null)
                return;
            
			mGameOverObject = mGameOverEffect.GetComponent<GameOverController>();
			if (mGameOverObject != null)
			{
				mGameOverObject.Boot();
			}
		}
    }

    /// <summary>
    /// Only deactivates the effect; Update releases it on its next pass. Returns false when no
    /// tracked effect has that instance ID.
    /// </summary>
    public bool DeactiveEffect(int nInstanceID)
    {
        for (int i = _lstAliveEffect.Count - 1; i >= 0; i--)
        {
            GameObject objEffect = _lstAliveEffect[i];
            if (objEffect.GetInstanceID() == nInstanceID)
            {
                objEffect.SetActive(false);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Every tracked effect goes inactive here, so the next Update releases all of them.
    /// </summary>
    public void DeactiveAllEffect()
    {
        for (int i = _lstAliveEffect.Count - 1; i >= 0; i--)
        {
            GameObject objEffect = _lstAliveEffect[i];  
            objEffect.SetActive(false);
        }
    }

    public GameObject GetEffect(int nInstanceID)
    {
        for (int i = _lstAliveEffect.Count - 1; i >= 0; i-- )
        {
            GameObject objEffect = _lstAliveEffect[i];
            if (objEffect.GetInstanceID() == nInstanceID)
            {
                return objEffect;
            }
        }

        return null;
    }

    #region Active Effect Funtion Set
    Vector3 mComboEffectPosition = new Vector3(400.0f, -640.0f, 0.0f);
    /// <summary>
    /// Added to the target point in ActiveEffectMoveTo.
    /// </summary>
    Vector3 mSkillOrbOffsetPosition = new Vector3(-50, 0, 0);

    /// <summary>
    /// Returns null for an unknown name or a failed create. Only successful instances enter the
    /// alive list, and they are added before they are placed or played.
    /// </summary>
    GameObject _CreateEffect(string strEffectName)
    {
        string szFullPath;
        if (_dicEffectPath.TryGetValue(strEffectName, out szFullPath) == false)
            return null;
        
        GameObject objEffect = (GameObject)ResourceManager.Instance.Create( szFullPath );
        if (objEffect == null)
            return null;

        _lstAliveEffect.Add(objEffect);

        return objEffect;
    }

    /// <summary>
    /// Replaces the caller's layer with the one fixed by the effect. Example: a request on the UI
    /// layer for an effect fixed to INGAME returns _nIngameEffectLayer. NONE, or any other value,
    /// keeps the caller's layer.
    /// </summary>
    int _AdjustFixLayer(EffectController comEffControler, int nOutputLayer)
    {
        if( comEffControler.eFixLayer != EEffectFixLayer.NONE)
        {
            switch(comEffControler.eFixLayer)
            {
                case EEffectFixLayer.INGAME :
                    return _nIngameEffectLayer;
                case EEffectFixLayer.UI :
                    return _nUIEffectLayer;
                case EEffectFixLayer.POPUP :
                    return _nPopupEffectLayer;
            }
        }

        return nOutputLayer;
    }


    /// <summary>
    /// Converts positions between in-game and UI scales; it runs only when the effect has a fixed
    /// layer. A request on the in-game layer is first multiplied by 100, and an INGAME fix then
    /// divides by 100. For example, with an in-game request and an INGAME fix, (1, 2, 0) becomes
    /// (100, 200, 0) and then returns to (1, 2, 0). An in-game request with a UI fix becomes (100,
    /// 200, 0). A UI request with an INGAME fix turns (100, 200, 0) into (1, 2, 0).
    /// </summary>
    void _AdjustFixLayerByLocalPosition(EffectController comEffControler, int nOutputLayer, ref Vector3 vecPosition, ref Quaternion qRotation)
    {
        if (comEffControler.eFixLayer != EEffectFixLayer.NONE)
        {
            if (nOutputLayer == _nIngameEffectLayer)
                vecPosition *= 100.0f;

            switch (comEffControler.eFixLayer)
            {
                case EEffectFixLayer.INGAME:
                    vecPosition /= 100.0f;
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Only CENTER applies: it zeroes the position, resets the rotation and returns true. Any other
    /// setting returns false and leaves both values unchanged.
    /// </summary>
    bool _AdjustFixPosition(EffectController comEffControler, ref Vector3 vecPosition, ref Quaternion qRotation)
    {
        if( comEffControler.eFixPos != EEffectFixPos.NONE)
        {
            switch(comEffControler.eFixPos)
            {
                case EEffectFixPos.CENTER :
                    vecPosition = Vector3.zero;
                    qRotation = Quaternion.identity;
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Attaches the effect under the parent. If the parent's root is UI Layer or PopUp Layer, the
    /// effect's world position moves by the offset between the matching effect root and that
    /// content root. The effect then takes the parent's layer.
    /// </summary>
    void _SetTransform_Parent(Transform parent, ref GameObject objEffect)
    {
        Util.LinkTransform(parent, objEffect.transform);

        if( parent.root.gameObject == _objUILayer)
        {
            objEffect.transform.position += _objUIEffectLayer.transform.position - _objUILayer.transform.position;
        }
        else if( parent.root.gameObject == _objPopupLayer)
        {
            objEffect.transform.position += _objPopupEffectLayer.transform.position - _objPopupLayer.transform.position;
        }

        objEffect.layer = parent.gameObject.layer;
    }

    /// <summary>
    /// Chooses the root to attach under. UI Effect, and also UI, go to the UI effect root, and
    /// Popup Effect goes to the popup effect root. The in-game layer goes to EffectCanvas when any
    /// child has a CanvasRenderer, and to Ingame Effect Layer otherwise. Any other layer, including
    /// -1 from an unknown name, goes to the UI effect root. The UI remap changes only this local
    /// copy, so callers still write the UI layer onto the object.
    /// </summary>
    void _LinkTransform(int nOutputLayer, ref GameObject objEffect)
    {
        if (nOutputLayer == _nUILayer)
            nOutputLayer = _nUIEffectLayer;

        if (nOutputLayer == _nUIEffectLayer)
        {
            Util.LinkTransform(_objUIEffectLayer.transform, objEffect.transform);
        }
        else if(nOutputLayer == _nPopupEffectLayer)
        {
            Util.LinkTransform(_objPopupEffectLayer.transform, objEffect.transform);
        }
        else if(nOutputLayer == _nIngameEffectLayer)
        {
            CanvasRenderer compt = objEffect.GetComponentInChildren<CanvasRenderer>();
            if (compt == null)
            {
                Util.LinkTransform(_objEffectLayer.transform, objEffect.transform);
            }
            else
            {
                Util.LinkTransform(_objEffectCanvasLayer.transform, objEffect.transform);
            }
        }
        else
        {
            Util.LinkTransform(_objUIEffectLayer.transform, objEffect.transform);
        }
    }

    void _SetTransform_LocalPosition(int nOutputLayer,Vector3 vecPosition, ref GameObject objEffect)
    {
        // The effect is attached before its position is set, so the local position is relative to
        // the chosen root.
        _LinkTransform(nOutputLayer, ref objEffect);

        objEffect.transform.localPosition = vecPosition;
        objEffect.layer = nOutputLayer;
    }

    void _SetTransform_WorldPosition(int nOutputLayer, Vector3 vecPosition, ref GameObject objEffect)
    {
        _LinkTransform(nOutputLayer, ref objEffect);

        objEffect.transform.position = vecPosition;

        // Subtracting (InGameLayer − Ingame Effect Layer) keeps the point's offset from
        // InGameLayer but measures it from the effect root instead.
        if (nOutputLayer == _nIngameEffectLayer)
        {
            objEffect.transform.position -= _objIngameLayer.transform.position - _objEffectLayer.transform.position;
        }

        objEffect.layer = nOutputLayer;
    }

    /// <summary>
    /// The layer is adjusted before placement, and the effect is played last. The fixed-position
    /// setting is not applied here. An effect without an EffectController is returned still
    /// tracked, but it is not placed or played.
    /// </summary>
    public GameObject ActiveEffectByWorldPosition(string strEffectName, int nOutputLayer, Vector3 vecPosition, Quaternion qRotation, Action actFinish = null )
    {
        GameObject objEffect = _CreateEffect(strEffectName);
        if (objEffect == null)
            return null;

        EffectController comEffControler = objEffect.GetComponent<EffectController>();
        if( comEffControler == null)
            return objEffect;

        nOutputLayer = _AdjustFixLayer(comEffControler, nOutputLayer);
        _SetTransform_WorldPosition(nOutputLayer, vecPosition, ref objEffect);

        objEffect.transform.localRotation = qRotation;

        if (comEffControler != null)
        {
            comEffControler.Play(actFinish);
        }

        return objEffect;
    }

    public GameObject ActiveEffectByLocalPosition(string strEffectName, int nOutputLayer, Vector3 vecPosition, Quaternion qRotation, Action actFinish = null )
    {
        GameObject objEffect = _CreateEffect(strEffectName);
        if (objEffect == null)
            return null;

        EffectController comEffControler = objEffect.GetComponent<EffectController>();
        if( comEffControler == null)
            return objEffect;

        // Must run before _AdjustFixLayer, because the scaling compares against the caller's
        // original layer. _AdjustFixPosition comes after it, so that CENTER still ends at zero.
        _AdjustFixLayerByLocalPosition(comEffControler, nOutputLayer, ref vecPosition, ref qRotation);
        nOutputLayer = _AdjustFixLayer(comEffControler, nOutputLayer);
        _AdjustFixPosition(comEffControler, ref vecPosition, ref qRotation);
        
        _SetTransform_LocalPosition(nOutputLayer, vecPosition, ref objEffect);

        objEffect.transform.localRotation = qRotation;

        if (comEffControler != null)
        {
            comEffControler.Play(actFinish);
        }

        return objEffect;
    }

    /// <summary>
    /// With a CENTER fix, the effect goes to the origin of the root chosen for the parent's layer
    /// instead of under the parent; otherwise it is attached under the parent. parent must not be
    /// null.
    /// </summary>
    public GameObject ActiveEffectByObject(string strEffectName, Transform parent, Action actFinish = null)
    {
        GameObject objEffect = _CreateEffect(strEffectName);
        if (objEffect == null)
            return null;

        EffectController comEffControler = objEffect.GetComponent<EffectController>();
        if (comEffControler == null)
            return objEffect;

        int nParentLayer = parent.gameObject.layer;
        Vector3 vecPosition = Vector3.zero;
        Quaternion qRotation = Quaternion.identity;
        if( _AdjustFixPosition(comEffControler, ref vecPosition, ref qRotation) )
        {
            _SetTransform_LocalPosition(nParentLayer, vecPosition, ref objEffect);
        }
        else
        {
            _SetTransform_Parent(parent, ref objEffect);
        }

        objEffect.transform.localRotation = qRotation;

        if (comEffControler != null)
        {
            comEffControler.Play(actFinish);
        }

        return objEffect;
    }

    /// <summary>
    /// Convenience overloads default to the in-game layer and the identity rotation.
    /// </summary>
    public GameObject ActiveEffectByLocalPosition(string strEffectName, Vector3 vecPosition, Action actFinish = null)
    {
        return ActiveEffectByLocalPosition(strEffectName, _nIngameEffectLayer, vecPosition, Quaternion.identity, actFinish);
    }

    public GameObject ActiveEffectByLocalPosition(string strEffectName, int nOutputLayer, Vector3 vecPosition, Action actFinish = null)
    {
        return ActiveEffectByLocalPosition(strEffectName, nOutputLayer, vecPosition, Quaternion.identity, actFinish);
    }

    /// <summary>
    /// An unknown layer name gives -1, which _LinkTransform sends to the UI effect root.
    /// </summary>
    public GameObject ActiveEffectByLocalPosition(string strEffectName, string nOutLayerName, Vector3 vecPosition, Action actFinish = null)
    {
        int nOutLayer = LayerMask.NameToLayer(nOutLayerName);
        return ActiveEffectByLocalPosition(strEffectName, nOutLayer, vecPosition, Quaternion.identity, actFinish);
    }

    public GameObject ActiveEffectByWorldPosition(string strEffectName, Vector3 vecPosition, Action actFinish = null)
    {
        return ActiveEffectByWorldPosition(strEffectName, _nIngameEffectLayer, vecPosition, Quaternion.identity, actFinish);
    }

    public GameObject ActiveEffectByWorldPosition(string strEffectName, int nOutputLayer, Vector3 vecPosition, Action actFinish = null)
    {
        return ActiveEffectByWorldPosition(strEffectName, nOutputLayer, vecPosition, Quaternion.identity, actFinish);
    }

    public GameObject ActiveEffectByWorldPosition(string strEffectName, string nOutLayerName, Vector3 vecPosition, Action actFinish = null)
    {
        int nOutLayer = LayerMask.NameToLayer(nOutLayerName);
        return ActiveEffectByWorldPosition(strEffectName, nOutLayer, vecPosition, Quaternion.identity, actFinish);
    }

    /// <summary>
    /// Measures both points relative to their own root. A start under InGameLayer is scaled by 100
    /// in x and y. If the target is under InGameLayer, the start is divided by 100 again and the
    /// in-game layer is used; otherwise the UI effect layer is used. Example: start (1.5, 2) under
    /// InGameLayer with a UI target gives (150, 200) on the UI effect layer. Both points are then
    /// shifted by the UI effect root's position, and the target also by (-50, 0, 0).
    /// </summary>
    public GameObject ActiveEffectMoveTo(string strEffectName, Transform transStart, Transform transTarget, float Speed, Action actFinish, iTween.EaseType eType = iTween.EaseType.linear)
    {
        Vector3 vStartPosition = transStart.position - transStart.root.position;
        Vector3 vTargetPosition = transTarget.position - transTarget.root.position;

        if( transStart.root.gameObject.name.CompareTo("InGameLayer") == 0) {
            vStartPosition.x = vStartPosition.x * 100.0f;
            vStartPosition.y = vStartPosition.y * 100.0f;
        }

        int nOutputLayer;
        if( transTarget.root.gameObject.name.CompareTo("InGameLayer") == 0)
        {
            vStartPosition.x = vStartPosition.x / 100.0f;
            vStartPosition.y = vStartPosition.y / 100.0f;

            nOutputLayer = _nIngameEffectLayer;
        }
        else
        {
            nOutputLayer = _nUIEffectLayer;
        }

        if(nOutputLayer == _nUIEffectLayer)
        {
            vStartPosition += _objUIEffectLayer.transform.position;
            vTargetPosition += _objUIEffectLayer.transform.position;
        }
        else if(nOutputLayer == _nIngameEffectLayer)
        {
            vStartPosition += _objUIEffectLayer.transform.position;
            vTargetPosition += _objUIEffectLayer.transform.position;
        }
        else
        {
            vStartPosition += transTarget.root.position;
            vTargetPosition += transTarget.root.position;
        }

        vTargetPosition += mSkillOrbOffsetPosition;
        return ActiveEffectMoveToWorldPosition(strEffectName, nOutputLayer, vStartPosition, vTargetPosition, Speed, actFinish, eType);
    }

    /// <summary>
    /// Spawns the effect at the start point and gives the target to SetMoveToWorldPosition; the
    /// target is a world position in both variants.
    /// </summary>
    public GameObject ActiveEffectMoveToLocalPosition(string strEffectName, int nTargetLayer, Vector3 vStartPosition, Vector3 vTargetPosition, float Speed, Action actFinish, iTween.EaseType eType = iTween.EaseType.linear)
    {
        GameObject objTempEffect = ActiveEffectByLocalPosition(strEffectName, nTargetLayer, vStartPosition, Quaternion.identity, actFinish);
        if (objTempEffect == null)
            return null;

        EffectController effController = objTempEffect.GetComponent<EffectController>();
        if ( effController != null)
        {
            effController.SetMoveToWorldPosition(vTargetPosition, Speed, eType);
        }

        return objTempEffect;
    }

    public GameObject ActiveEffectMoveToWorldPosition(string strEffectName, int nTargetLayer, Vector3 vStartPosition, Vector3 vTargetPosition, float Speed, Action actFinish, iTween.EaseType eType = iTween.EaseType.linear)
    {
        GameObject objTempEffect = ActiveEffectByWorldPosition(strEffectName, nTargetLayer, vStartPosition, Quaternion.identity, actFinish);
        if (objTempEffect == null)
            return null;

        EffectController effController = objTempEffect.GetComponent<EffectController>();
        if (effController != null)
        {
            effController.SetMoveToWorldPosition(vTargetPosition, Speed, eType);
        }

        return objTempEffect;        
    }
    #endregion Active Effect Funtion Set

    /// <summary>
    /// Changes the global Time.timeScale. Invoke's delay runs on scaled time, so scale 0.5 with a
    /// reset of 1 second restores the scale after 2 real seconds. A reset time of zero or less
    /// leaves the new scale in place.
    /// </summary>
    public void ChangeTimeScele(float fScele, float fResetTime)
    {
        Time.timeScale = fScele;

        if (fResetTime > 0.0f)
            Invoke("_ResetTimeScele", fResetTime);
    }

    /// <summary>
    /// Called by name through Invoke, so renaming this method stops the reset.
    /// </summary>
    void _ResetTimeScele()
    {
        Time.timeScale = 1.0f;
    }
}
