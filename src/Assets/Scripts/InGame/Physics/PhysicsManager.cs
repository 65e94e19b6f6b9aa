/*
 * A singleton holding tunable physics constants, most of them serialized for the Inspector, and
 * exposing them as read-only properties. Start derives GravityForce and NormalizedGravity from
 * _gravity, so both read as zero until Start runs. With the default (0, -9.8), they become 9.8 and
 * (0, -1).
 */
using UnityEngine;

public class PhysicsManager : SingletoneMonobehaviour<PhysicsManager> {

    #region Forces
    private float _gravityForce;
    public float[] DragLevels { get { return _dragLevelValue; } }
    /// <summary>
    /// First drag level, 100 by default. An empty _dragLevelValue array makes this property throw
    /// IndexOutOfRangeException.
    /// </summary>
    public float IgnoreDragLimit { get { return _dragLevelValue[0]; } }
    private float _floorAngle;

    [SerializeField]
    private Vector2 _gravity = new Vector2(0f, -9.8f);

    public float SkillHoldTime { get { return _skillHoldTime; } }

    [SerializeField]
    private float _flipperCatchSpeed = 8.0f;
    [SerializeField]
    private int _useSteminaForMonster = 25;
    [SerializeField]
    private int _useSteminaForWall = 40;
    [SerializeField]
    private int _useSteminaForFlipper = 50;

    [SerializeField]
    private float _dropSpeedForMonster = 0.9f;
    [SerializeField]
    private float _dropSpeedForWall = 0.9f;
    [SerializeField]
    private float _dropSpeedForFlipper = 0.95f;

    [SerializeField]
    private float _curveVelocity = 4.0f;

    [SerializeField]
    private float[] _dragLevelValue = { 100f, 200f, 300f, 400f };
    [SerializeField]
    private float _skillHoldTime = 0.3f;

    [SerializeField]
    private float _limitBreakForce = 1.0f;

    private Vector2 _normalizedGravity = Vector2.zero;

    public float CurveVelocity
    { get { return _curveVelocity; } }
    public float FlpperCatchSpeed
    { get { return _flipperCatchSpeed; } }

    public int UseSteminaForMonster
    { get { return _useSteminaForMonster; } }
    public int UseSteminaForWall
    { get { return _useSteminaForWall; } }
    public int UseSteminaForFlipper
    { get { return _useSteminaForFlipper; } }

    public float DropSpeedForMonster
    { get { return _dropSpeedForMonster; } }
    public float DropSpeedForWall
    { get { return _dropSpeedForWall; } }
    public float DropSpeedForFlipper
    { get { return _dropSpeedForFlipper; } }

    /// <summary>
    /// Scales gravity by the cosine of _floorAngle in radians. That private field is not set in
    /// this class, so it stays 0, the cosine is 1 and Gravity equals _gravity. An angle of π/3
    /// would halve it to (0, -4.9).
    /// </summary>
    public Vector2 Gravity { get { return _gravity * Mathf.Cos(_floorAngle); } }
    public float GravityForce { get { return _gravityForce; } }
    public Vector2 NormalizedGravity { get { return _normalizedGravity; } }
    /// <summary>
    /// The float is widened to double when read.
    /// </summary>
    public double LimitBreakForce { get { return _limitBreakForce; } }

    void Start()
    {
        _gravityForce = _gravity.magnitude;
        _normalizedGravity = _gravity.normalized;
    }

#endregion
}
