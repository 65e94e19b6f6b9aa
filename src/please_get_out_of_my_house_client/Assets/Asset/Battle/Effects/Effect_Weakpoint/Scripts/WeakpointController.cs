/*
 * A trigger marker on a monster: once Init has armed it, any Ball that enters it gets that monster
 * as its weak-point target. Play restarts the object and its spawn animation at a local position.
 * OnHitEnd plays the die animation and disarms the marker, and Finish destroys its GameObject.
 */
using UnityEngine;

public class WeakpointController : MonoBehaviour
{
    private Animator _animator;
    private MonsterController _monsterController;
    private Collider2D _collider2D;
    private bool IsActive = false;  // 1.5
    public void Init( MonsterController monsterController )
    {
        _monsterController = monsterController;
        IsActive = true;    // 1.5
    }

    public void Play( Vector3 localPos )
    {

        // Turning the object off and then on again restarts it even when it is already active.
        // Only then is it moved and the spawn clip played from time 0.
        gameObject.SetActive( false );
        gameObject.SetActive( true );
        transform.localPosition = localPos;
        _animator.Play( "ani_weakpoint_spawn", 0, 0f );
    }

    protected void OnTriggerEnter2D( Collider2D col )
    {
        // 1.5  스킬 공격을 못 하는 상황이면 약점에 안 걸리게 처리
        if (!IsActive) return;

        Ball ball = col.gameObject.GetComponent<Ball>();
        if ( ball == null ) {
            return;
        }

        ball.WeakPointTarget = _monsterController;
    }
    private void Awake()
    {
        _animator = GetComponent<Animator>();

        _collider2D = GetComponent<Collider2D>();
        if ( _collider2D != null ) {
            _collider2D.isTrigger = true;
        }

        // Awake forces the collider to be a trigger and puts the object on the named layer, so
        // only trigger contacts reach OnTriggerEnter2D.
        gameObject.layer = LayerMask.NameToLayer( "Monster_Weakpoint" );
    }


    public void OnHitEnd()
    {
        // 1.5
        if (!IsActive) return;

        _animator.Play("ani_weakpoint_die", 0, 0f);
        IsActive = false;
    }

    public void Finish()
    {
        GameObject.Destroy(gameObject);
    }
}
