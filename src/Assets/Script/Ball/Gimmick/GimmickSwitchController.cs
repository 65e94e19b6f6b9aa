/*
 * A trigger switch that toggles its animator's "Switch" bool whenever a ball passes and reports
 * the touch to its linked gate. The gate can later reset the bool through SetSwitchState. Touches
 * do nothing while the switch is unlinked.
 */
using UnityEngine;

public class GimmickSwitchController : GimmickController
{
    [SerializeField]
    private GameObject _on;

    [SerializeField]
    private Animator _animator;

    private GimmickSwitchActionController _linkGimmickController;

    public void LinkGimmick(GimmickSwitchActionController gimmickController)
    {
        _linkGimmickController = gimmickController;
    }

    public void Delink()
    {
        _linkGimmickController = null;
    }

    protected override void OnTriggerEnter2D(Collider2D col)
    {
        base.OnTriggerEnter2D(col);

        Ball ball = col.GetComponent<Ball>();
        if (null != ball && null != _linkGimmickController)
        {
            // The switch toggles itself and then notifies the gate, which flips its own stored
            // entry for this switch, so both stay in step.
            SetSwitchState(!_animator.GetBool("Switch"));

            _linkGimmickController.OnTouchSwitch(this);
        }
    }

    public void SetSwitchState(bool blState)
    {
        _animator.SetBool("Switch", blState);
    }

    /// <summary>
    /// Making the collider a trigger lets balls pass through the switch instead of bouncing off it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Trigger = true;
    }

    void Start()
    {
    }
    
	void Update ()
    {
    }
}
