/*
 * Runs a spawned effect for a computed lifetime. Start takes the lifetime from an Animation clip
 * or, failing that, from the longest non-looping particle system. Start also wires receivers,
 * plays the configured sound and spawns extra effects. Update calls Finish once the lifetime
 * passes. Finish invokes the one-shot callback given to Play or Set_Finish, then sets the object's
 * active state to is_Active.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectController : EffectManagerInterface {
	float _MaxLifeTime;
	float _StartLifeTime;
	System.Action _actOnFinish;

	[SerializeField]
	bool is_Active;

	[SerializeField]
	EEffectFixPos	FixPos;

	[SerializeField]
	EEffectFixLayer FixLayer;

	public SOUND_INDEX SoundIndex;

	[SerializeField]
	List<GameObject> AddEffectList = new List<GameObject>();

	public EEffectFixPos eFixPos {
		get {
			return FixPos;
		}
	}

	public EEffectFixLayer eFixLayer {
		get {
			return FixLayer;
		}
	}

	/// <summary>
	/// A value of zero turns off the timed finish in Update.
	/// </summary>
	public float LifeTime{
		get { return _MaxLifeTime;}
		set { _MaxLifeTime = value;}
	}

	public bool IsDestory{
		get{ return true;}
	}

	// Use this for initialization
	void Start () {
		_StartLifeTime = Time.time;

		Animator anim = GetComponent<Animator>();
		EffectControlerReceiver[] controlerreceive = null;
		
		// Without an Animator, every EffectControlerReceiver on this object or its children is
		// pointed at this controller so their calls reach it.
		if(anim == null){
			controlerreceive = GetComponentsInChildren<EffectControlerReceiver>();
			if( controlerreceive!= null){
				for(int i = 0; i < controlerreceive.Length; ++i){
					controlerreceive[i].comEffectController = this;

				}
			}

		}
		Animation animtion = GetComponent<Animation>();
		if( animtion != null){
			_MaxLifeTime = animtion.clip.length;
		}

		// The particle fallback runs only when there is no Animator, no receiver and no Animation,
		// and it skips looping systems. For non-looping particles of 1.5 and 2.0 seconds, the
		// lifetime becomes 2.0.
		if( anim == null && controlerreceive.Length == 0 && animtion == null) {

			ParticleSystem particle = GetComponent<ParticleSystem>();

			ParticleSystem[] particlechild = GetComponentsInChildren<ParticleSystem>();
		
		
			if( particle != null && particle.loop == false)
			{
				_MaxLifeTime = (_MaxLifeTime < particle.duration)?particle.duration: _MaxLifeTime;
			}

			for(int i = particlechild.Length - 1; i >= 0; --i)
			{
				if( particlechild[i] != null && particlechild[i].loop == false)
				{
					_MaxLifeTime = (_MaxLifeTime < particlechild[i].duration)?particlechild[i].duration: _MaxLifeTime;
				}
			}
		}

		if( SoundIndex != SOUND_INDEX.NONE) {
			PlaySoundEffect(SoundIndex);
		}

		if( AddEffectList.Count > 0 ) {

			for( int i = 0; i < AddEffectList.Count; ++i) {
				if(AddEffectList[i] == null) {
					continue;
				}

				Debug.Log( "Active Add Effect" + AddEffectList[i].name);

				// Each extra effect is spawned by its prefab's name; null entries are skipped.
				ActiveEffectByPosition(AddEffectList[i].name);
			}
		}

	}

	// Update is called once per frame
	void Update () {
		// With a lifetime of 2 started at time 10, Finish first runs on the first frame after time
		// 12. If is_Active keeps the object on, Finish is called again each frame, but by then the
		// callback has already been cleared.
		if(_MaxLifeTime != 0 && _MaxLifeTime + _StartLifeTime < Time.time){
			Finish();
		}
	}

	public void Play(System.Action actOnFinish){
		_actOnFinish = actOnFinish;
		this.gameObject.SetActive(true);
	}

	public void Play(){
		_actOnFinish = null;
		this.gameObject.SetActive(true);
	}

	public void Finish(){
		if(_actOnFinish != null){
			_actOnFinish();
			_actOnFinish = null;
		}
		this.gameObject.SetActive(is_Active);
	}

	public void Set_Finish( System.Action finish) {
		_actOnFinish = finish;
	}

	public void PlaySoundEffect(SOUND_INDEX soundIndex){
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(soundIndex);
	}

	public void PlaySoundEffect(){
		SingletoneMonobehaviour<SoundManager>.Instance.PlaySound(SoundIndex);
	}

	public void ShakeCamera(){
	}

	public void SetMoveToWorldPosition(Vector3 vecEndPositon, float Speed, iTween.EaseType eType = iTween.EaseType.easeInOutCubic)
	{
		// A random control point 100 units from the current position gives a curved path to
		// vecEndPositon. The z value is kept from the position before normalizing, so it also
		// tilts the direction. When iTween completes the path, it calls Finish by name.
		Vector3 bezier_point = transform.position;
		bezier_point.x = Random.Range(-1.0f, 1.0f);
		bezier_point.y = Random.Range(-1.0f, 1.0f);

		bezier_point = (transform.position + bezier_point.normalized * 100);
		
		Vector3[] position = new Vector3[2];
		
		position[0] = bezier_point;
		position[1] = vecEndPositon;
		
		iTween.MoveTo(gameObject, iTween.Hash("path", position, "speed", Speed, "easetype", eType, "oncomplete", "Finish", "orienttopath", true));
	}

}
