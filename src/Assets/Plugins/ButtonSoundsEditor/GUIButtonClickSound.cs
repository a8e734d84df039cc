using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Assets.Plugins.ButtonSoundsEditor
{
	public class GUIButtonClickSound : MonoBehaviour
	{

    public string audioID = "Button_Click_Default";

		void Start ()
		{
		
		}
		
		/// <summary>
		/// The listener is added on enable and removed on disable, so disabling and re-enabling
		/// never stacks a second sound per click.
		/// </summary>
		private void OnEnable()
		{
			//get the Button component, and add the
			//PlayClickSound function to its onClick event listeners
			Button _button = GetComponent<Button>();
			// Without a Button on this object, this component plays nothing.
			if(_button != null)
				_button.onClick.AddListener(PlayClickSound);
				
			//optionally, you could also use the interfaces such
			//as IPointerClickHandler
		}
		
		private void OnDisable()
		{
			//get the Button component, and remove the
			//PlayClickSound function from its onClick event listeners
			Button _button = GetComponent<Button>();
			if(_button != null)
				_button.onClick.RemoveListener(PlayClickSound);
		}
		
		private void PlayClickSound()
		{
		  AudioController.Play(audioID);
		}
	}
}
