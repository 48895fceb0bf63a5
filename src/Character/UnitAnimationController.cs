/*
 * Maps each CharacterAnimationType to an Animator parameter hash once in Awake, then forwards
 * trigger and bool requests to the Animator passed to Setup. Until Setup receives a live Animator,
 * every request is silently dropped.
 */
using UnityEngine;
using System.Collections.Generic;
using SolroRel.Abilities;

namespace SolroRel.Units{
	public class UnitAnimationController : MonoBehaviour {
	
		private Animator _anim;
		private Dictionary<CharacterAnimationType, int> animationHashDictionary = new Dictionary<CharacterAnimationType,int>();
	
		// Use this for initialization
		void Awake () {
			useGUILayout = false;
			SetupHashIDDictionary();		
		}

		/// <summary>
		/// Links the animation triggers to their hashed IDs for better performance
		/// </summary>
		private void SetupHashIDDictionary(){
			// These two arrays are parallel: the name at index i is hashed for the type at index
			// i, so both lists must stay in the same order.
			string[] animationTriggers = new string[]{"Selected", "Picked Up", "Is Dead", "Attack", "Attack Special", "Dance", "Hit", "Block", "Taunt", "Cheer", "Consume", "互动", "Special 1", "Special 2"};
			CharacterAnimationType[] animationTypes = new CharacterAnimationType[]{CharacterAnimationType.Selected, CharacterAnimationType.PickedUp, CharacterAnimationType.IsDead, CharacterAnimationType.Attack, CharacterAnimationType.AttackSpecial, CharacterAnimationType.Dance, CharacterAnimationType.Hit, CharacterAnimationType.Block, CharacterAnimationType.Taunt, CharacterAnimationType.Cheer, CharacterAnimationType.Consume, CharacterAnimationType.Interact, CharacterAnimationType.Special1, CharacterAnimationType.Special2};
			// The loop is bounded by animationTypes, so animationTriggers must be at least as
			// long.
			for(int i = 0; i < animationTypes.Length; i++){
				int hashID = Animator.StringToHash(animationTriggers[i]);
				// Dictionary.Add throws on a duplicate key, so each type may appear only once.
				animationHashDictionary.Add(animationTypes[i], hashID);
			}
		}

		public void Setup(Animator anim){
			_anim = anim;
		}
	
		public void SetAnimTrigger(CharacterAnimationType animationType){

			// Unity's bool conversion also treats a destroyed Animator as missing.
			if(!_anim)
				return;
			
			if(animationType == CharacterAnimationType.None)
				return;
			
			// An unmapped type logs a warning and plays nothing.
			if(!animationHashDictionary.ContainsKey(animationType)){
				Debug.LogWarning(string.Format("UnitAnimationController.SetAnimTrigger: Warning! animationHashDictionary has no key for {0}", animationType.ToString()));
				return;
			}
			
			int triggerHashID = animationHashDictionary[animationType];
            SetAnimTrigger(triggerHashID);
		}
			
		/// <summary>
		/// Sets the animtion hash
		/// </summary>
		/// <param name="triggerHasID">Trigger has I.</param>
		private void SetAnimTrigger(int triggerHasID){
			if(!_anim)
				return;
			
			_anim.SetTrigger(triggerHasID);
		}
		
		public void SetAnimBool(CharacterAnimationType animationType, bool value){
			if(!_anim)
				return;
		
			if(animationType == CharacterAnimationType.None)
				return;

			// There is no key check here, so an unmapped type throws KeyNotFoundException instead
			// of warning.
			int triggerHashID = animationHashDictionary[animationType];
            SetAnimBool(triggerHashID, value);
		}
			
		/// <summary>
		/// Sets the animtion hash
		/// </summary>
		/// <param name="triggerHasID">Trigger has I.</param>
		private void SetAnimBool(int triggerHasID, bool value){
			if(!_anim)
				return;
			
			_anim.SetBool(triggerHasID, value);
		}
	}
}
