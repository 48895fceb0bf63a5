/*
 * Each physics step, the button's target graphic is tinted white while interactable and
 * half-transparent white otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Button))]
public class FadeDisabledButton : UIBehaviour
{	
	private Button _button;
	
	protected override void Awake(){
		base.Awake();
		
		_button = GetComponent<Button>();
	}
	
	// Update is called once per frame
	void FixedUpdate (){
			
		// This overwrites the graphic's color every step.
		_button.targetGraphic.color = _button.interactable ? Color.white : new Color(1,1,1,0.5f);
	}
}
