/*
 * Forwards Play, Finish, sound and shake calls to an EffectController. That controller is assigned
 * by EffectController.Start when the controller has no Animator. Each call logs an error and does
 * nothing while no controller is set.
 */
using UnityEngine;

public class EffectControlerReceiver : EffectManagerInterface {
	EffectController _comEffectController;

	/// <summary>
	/// Write-only; assigned by an EffectController on this object or a parent during its Start.
	/// </summary>
	public EffectController comEffectController {
		set {
			_comEffectController = value;
		}
	}

	public void Play() {
		if(_comEffectController == null) {
			JJDebug.LogError (this + "EffectController가 없습니다. EffectController를 붙여주세요");
			return;
		}
		_comEffectController.Play();
	}

	public void Finish() {
		if( _comEffectController == null) {
			JJDebug.LogError (this + "EffectController가 없습니다. EffectController를 붙여주세요");
			return;
		}
		_comEffectController.Finish();
	}

	public void PlaySoundEffect(SOUND_INDEX nSoundId) {
		if( _comEffectController == null) {
			JJDebug.LogError (this + "EffectController가 없습니다. EffectController를 붙여주세요");
			return;
		}
		_comEffectController.PlaySoundEffect(nSoundId);
	}

	public void PlaySoundEffect() {
		if( _comEffectController == null) {
			JJDebug.LogError (this + "EffectController가 없습니다. EffectController를 붙여주세요");
			return;
		}
		_comEffectController.PlaySoundEffect();
	}

	public void ShakeCamera() {
		if(_comEffectController == null) {
			JJDebug.LogError (this + "EffectController가 없습니다. EffectController를 붙여주세요");
			return;
		}
		_comEffectController.ShakeCamera();
	}
}
