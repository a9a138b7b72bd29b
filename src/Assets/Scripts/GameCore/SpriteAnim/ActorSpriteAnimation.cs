/*
 * Drives a 2D actor's sprite animation and mirrors each action to an optional 3D model. PlayAction
 * is the entry point: it stops the running frame coroutine, records the new action, shows a first
 * frame and starts a timing coroutine. The action and facing together pick which SpriteAnim
 * supplies frames. Flip and PlayDieAnim both go through PlayAction. The frame timing reads
 * speed-up from an ActorMovePointer on the same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// 2D 이미지 캐릭터 애니메이션 컨트롤
public class ActorSpriteAnimation : MonoBehaviour
{
	public enum ActionType
	{
		IDLE = 0,
		MOVE,
		JUMP,
		BUILD_BUILDING,
		WORK_IN_BUILDING,
		WORK_IN_FIELD,
		CUT_TREE,
		FEED_THE_CHICKEN,
		FIGHT_SWORD,
		HIT_SONE,
		DIE
	}
	/// <summary>
	/// The integer values are used directly as list indices (LEFT = 0, RIGHT = 1), so every sprite
	/// list needs an entry at both positions.
	/// </summary>
	public enum FaceType
	{
		LEFT = 0,
		RIGHT,
	}

	[Header("Layer")]
	public Transform tranSelf;
	public Transform tranPointY;

	[Header("Sprite")]
	public SpriteRenderer sprActor;
	/// <summary>
	/// Each list holds one SpriteAnim per facing, indexed through GetFlipIndex.
	/// </summary>
	public List<SpriteAnim> sprIdle;
	public List<SpriteAnim> sprMove;
	public List<SpriteAnim> sprJump;
	public List<SpriteAnim> sprBuild;
	public List<SpriteAnim> sprField;
	public List<SpriteAnim> sprCutTree;
	public List<SpriteAnim> sprFeedChicken;
	public List<SpriteAnim> sprFightSword;
	public List<SpriteAnim> sprHitSone;

	/// <summary>
	/// Static, so changing it alters frame timing for every actor. Each coroutine multiplies it by
	/// 0.5 when sped up, or 0.25 for JUMP, giving 0.125 s or 0.0625 s per frame.
	/// </summary>
	public static float ANIMATION_DEFAULT_SPEED = 0.25f;

	[Header("3DModel")]
	public Actor3DAnimation actor3DAnim;

	[Header("State")]
	public ActionType actorSpriteState = ActionType.IDLE;
	public FaceType faceType = FaceType.LEFT;
	/// <summary>
	/// Holds the facing from before the latest Flip, so a change can be detected.
	/// </summary>
	FaceType prevFlip = FaceType.LEFT;

	ActorMovePointer actorMover;
	/// <summary>
	/// Kept so StopSpriteAnim can stop this exact coroutine instance before a new one starts.
	/// </summary>
	IEnumerator ienumSpriteAnim;

	// 애니메이션 연출
	public void PlayAction(ActionType _action, int _index = -1)
	{
		// Stopping first ensures only one frame coroutine runs at a time and resets the 3D
		// animation.
		StopSpriteAnim();

		actorSpriteState = _action;

		// An explicit index lets Flip resume the same frame after switching facing. Otherwise the
		// action starts at frame 0.
		if (_index != -1) {
			sprActor.sprite = GetActionTypeSprite(_index);
		} else {
			sprActor.sprite = GetActionTypeSprite(0);
		}
			
		switch (actorSpriteState)
		{
		case ActionType.IDLE:
			ienumSpriteAnim = IEnumIdle ();
			break;
		case ActionType.MOVE:
			ienumSpriteAnim = IEnumMove ();
			break;
		case ActionType.JUMP:
			ienumSpriteAnim = IEnumJump ();
			break;
		case ActionType.BUILD_BUILDING:
			ienumSpriteAnim = IEnumBuild ();
			break;
		case ActionType.WORK_IN_FIELD:
			ienumSpriteAnim = IEnumField ();
			break;
		// WORK_IN_BUILDING and CUT_TREE share the field coroutine for timing only. The frames
		// still come from the list chosen by actorSpriteState in GetActionTypeSprite.
		case ActionType.WORK_IN_BUILDING:
			ienumSpriteAnim = IEnumField ();
			break;
		case ActionType.CUT_TREE:
			ienumSpriteAnim = IEnumField ();
			break;
		case ActionType.FEED_THE_CHICKEN:
			ienumSpriteAnim = IEnumFeedTheChicken ();
			break;
		case ActionType.FIGHT_SWORD:
			ienumSpriteAnim = IEnumFightSword ();
			break;
		case ActionType.HIT_SONE:
			ienumSpriteAnim = IEnumHitSone ();
			break;
		case ActionType.DIE:
			ienumSpriteAnim = IEnumDie ();
			break;
		default:
			break;
		}
		StartCoroutine (ienumSpriteAnim);
		PlayActor3DAnimation (actorSpriteState);
	}

	/// <summary>
	/// Only the 3D model is told directly. Sprite frame timing reads IsSpeedUp from
	/// ActorMovePointer instead.
	/// </summary>
	public void	SetSpeedUp(bool _speedUp)
	{
		if (actor3DAnim != null) {
			actor3DAnim.SetSpeedUp(_speedUp);
		}
	}

	public void StopSpriteAnim()
	{
		if (ienumSpriteAnim != null) {
			StopCoroutine (ienumSpriteAnim);
			ienumSpriteAnim = null;
		}

		StopActor3DAnimation ();
	}

	/// <summary>
	/// Yields once and ends, so idle keeps the single frame PlayAction set.
	/// </summary>
	IEnumerator IEnumIdle() 
	{
		yield return new WaitForEndOfFrame();
	}

	IEnumerator IEnumMove() 
	{
		while (true)
		{
			// Calls GetActorMovePointer on every frame, so the actor needs an ActorMovePointer
			// component for any action other than idle.
			yield return new WaitForSeconds ((GetActorMovePointer().IsSpeedUp() ? 0.5f : 1f) * ANIMATION_DEFAULT_SPEED);
			sprActor.sprite = GetActionTypeSprite(-1);
		}
	}

	IEnumerator IEnumJump() 
	{
		while (true)
		{
			yield return new WaitForSeconds ((GetActorMovePointer().IsSpeedUp() ? 0.25f : 1f) * ANIMATION_DEFAULT_SPEED);
			sprActor.sprite = GetActionTypeSprite(-1);
		}
	}

	IEnumerator IEnumBuild()
	{
		// Waits until the end of the current frame before the timed loop starts, so the first
		// frame shown by PlayAction is displayed first.
		yield return new WaitForEndOfFrame();
		while (true)
		{
			yield return new WaitForSeconds ((GetActorMovePointer().IsSpeedUp() ? 0.5f : 1f) * ANIMATION_DEFAULT_SPEED);
			sprActor.sprite = GetActionTypeSprite(-1);
		}
	}

	IEnumerator IEnumField()
	{
		yield return new WaitForEndOfFrame();
		while (true) 
		{
			yield return new WaitForSeconds ((GetActorMovePointer().IsSpeedUp() ? 0.5f : 1f) * ANIMATION_DEFAULT_SPEED);
			sprActor.sprite = GetActionTypeSprite(-1);
		}
	}

	IEnumerator IEnumFeedTheChicken()
	{
		yield return new WaitForEndOfFrame();

		while (true)
		{
			yield return new WaitForSeconds ((GetActorMovePointer().IsSpeedUp() ? 0.5f : 1f) * ANIMATION_DEFAULT_SPEED);
			sprActor.sprite = GetActionTypeSprite(-1);
		}
	}

	IEnumerator IEnumFightSword()
	{
		yield return new WaitForEndOfFrame();

		while (true)
		{
			yield return new WaitForSeconds ((GetActorMovePointer().IsSpeedUp() ? 0.5f : 1f) * ANIMATION_DEFAULT_SPEED);
			sprActor.sprite = GetActionTypeSprite(-1);
		}
	}

	IEnumerator IEnumHitSone()
	{
		yield return new WaitForEndOfFrame();

		while (true) 
		{
			yield return new WaitForSeconds ((GetActorMovePointer().IsSpeedUp() ? 0.5f : 1f) * ANIMATION_DEFAULT_SPEED);
			sprActor.sprite = GetActionTypeSprite(-1);
		}
	}

	IEnumerator IEnumDie()
	{
		yield return new WaitForEndOfFrame();

		while (true)
		{
			yield return new WaitForSeconds ((GetActorMovePointer().IsSpeedUp() ? 0.5f : 1f) * ANIMATION_DEFAULT_SPEED);
			sprActor.sprite = GetActionTypeSprite(-1);
		}
	}

	// 죽는 연출
	public void PlayDieAnim(int _direction)
	{
		// DIE draws its frames from the jump list (see GetActionTypeSprite).
		PlayAction (ActorSpriteAnimation.ActionType.DIE);

		Vector3 posSelf = tranSelf.localPosition;
		Vector3 posTarget;
		// A positive direction sends the body 1.25 to 3.25 units right and 0.2 to 1 up. Otherwise
		// it goes to the mirrored negative range.
		if 	(_direction > 0)
			posTarget = posSelf + new Vector3 (Random.Range (1.25f, 3.25f), Random.Range (0.2f, 1f), 0);
		else
			posTarget = posSelf + new Vector3 (Random.Range (-1.25f, -3.25f), Random.Range (-0.2f, -1f), 0);

		// After 0.8 s the whole actor is deactivated. This does not stop the frame coroutine.
		LeanTween.moveLocal (tranSelf.gameObject, posTarget, 0.8f).setOnComplete (()=>{
			tranSelf.gameObject.SetActive (false);
		});

		// A chain of decaying bounces, with heights 1, 0.2 and 0.1. It totals 0.2 + 5 × 0.1 = 0.7
		// s, so it settles at 0 before the 0.8 s move hides the object.
		LeanTween.moveLocal (tranPointY.gameObject, new Vector3(0,1,0), 0.2f).setOnComplete (()=>{
			LeanTween.moveLocal (tranPointY.gameObject, new Vector3(0,0,0), 0.1f).setOnComplete (()=>{
				LeanTween.moveLocal (tranPointY.gameObject, new Vector3(0,0.2f,0), 0.1f).setOnComplete (()=>{
					LeanTween.moveLocal (tranPointY.gameObject, new Vector3(0,0,0), 0.1f).setOnComplete (()=>{
						LeanTween.moveLocal (tranPointY.gameObject, new Vector3(0,0.1f,0), 0.1f).setOnComplete (()=>{
							LeanTween.moveLocal (tranPointY.gameObject, new Vector3(0,0,0), 0.1f).setOnComplete (()=>{
							});
						});
					});
				});
			});
		});
	}

	/// <summary>
	/// The index is forwarded unchanged to the chosen SpriteAnim. The coroutines pass -1, and
	/// PlayAction passes an explicit frame.
	/// </summary>
	public Sprite GetActionTypeSprite(int _index = -1)
	{
		switch (actorSpriteState)
		{
		case ActionType.IDLE:
			return sprIdle[GetFlipIndex()].GetSprite(_index);
		case ActionType.MOVE:
			return sprMove[GetFlipIndex()].GetSprite(_index);
		case ActionType.JUMP:
		case ActionType.DIE:
			return sprJump[GetFlipIndex()].GetSprite(_index);
		case ActionType.BUILD_BUILDING:
			return sprBuild[GetFlipIndex()].GetSprite(_index);
		case ActionType.WORK_IN_FIELD:
			return sprField[GetFlipIndex()].GetSprite(_index);
		case ActionType.WORK_IN_BUILDING:
			return sprField[GetFlipIndex()].GetSprite(_index);
		case ActionType.CUT_TREE:
			return sprCutTree[GetFlipIndex()].GetSprite(_index);
		case ActionType.FEED_THE_CHICKEN:
			return sprFeedChicken[GetFlipIndex()].GetSprite(_index);
		case ActionType.FIGHT_SWORD:
			return sprFightSword[GetFlipIndex()].GetSprite(_index);
		case ActionType.HIT_SONE:
			return sprHitSone[GetFlipIndex()].GetSprite(_index);
		default:
			return sprIdle[GetFlipIndex()].GetSprite(_index);
		}
	}

	/// <summary>
	/// Must keep the same action-to-list mapping as GetActionTypeSprite, because Flip feeds this
	/// index back into that method.
	/// </summary>
	public int GetSpriteIndex() 
	{
		switch (actorSpriteState)
		{
		case ActionType.IDLE:
			return sprIdle[GetFlipIndex()].GetIndex();
		case ActionType.MOVE:
			return sprMove[GetFlipIndex()].GetIndex();
		case ActionType.JUMP:
		case ActionType.DIE:
			return sprJump[GetFlipIndex()].GetIndex();
		case ActionType.BUILD_BUILDING:
			return sprBuild[GetFlipIndex()].GetIndex();
		case ActionType.WORK_IN_FIELD:
			return sprField[GetFlipIndex()].GetIndex();
		case ActionType.WORK_IN_BUILDING:
			return sprField[GetFlipIndex()].GetIndex();
		case ActionType.CUT_TREE:
			return sprCutTree[GetFlipIndex()].GetIndex();
		case ActionType.FEED_THE_CHICKEN:
			return sprFeedChicken[GetFlipIndex()].GetIndex();
		case ActionType.FIGHT_SWORD:
			return sprFightSword[GetFlipIndex()].GetIndex();
		case ActionType.HIT_SONE:
			return sprHitSone[GetFlipIndex()].GetIndex();
		default:
			return sprIdle[GetFlipIndex()].GetIndex();
		}
	}

	// 3D 모델 애니메이션 실행
	public void PlayActor3DAnimation(ActionType _actionType)
	{
		if (actor3DAnim != null)
			actor3DAnim.PlayAnimation (_actionType.ToString ());
	}

	public void StopActor3DAnimation()
	{
		if (actor3DAnim != null)
			actor3DAnim.StopAnimation ();
	}

	// 뒤집기
	public void Flip(bool _flip)
	{
		prevFlip = faceType;
		// The index is read before faceType changes so it comes from the old facing's list. For
		// example, frame 3 while facing LEFT becomes PlayAction(state, 3) on the RIGHT list.
		int spriteIndex = GetSpriteIndex ();
		faceType = (_flip == true ? FaceType.RIGHT : FaceType.LEFT);

		// Flipping to the current facing does nothing, which avoids restarting the coroutine.
		if (prevFlip != faceType) {
			PlayAction (actorSpriteState, spriteIndex);
		}
	}

	public bool IsPlayMove()
	{
		return actorSpriteState == ActionType.MOVE;
	}

	public int GetFlipIndex()
	{
		return (int)faceType;
	}

	public ActorMovePointer 	GetActorMovePointer()
	{
		if (actorMover == null) {
			// The lookup result is cached on first use. If the component is missing, the field
			// stays null and the lookup repeats.
			actorMover = transform.GetComponent<ActorMovePointer> ();
		}

		return actorMover;
	}

	public ActionType GetAction()
	{
		return actorSpriteState;
	}
}
