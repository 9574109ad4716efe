using System;
using UnityEngine;
using UnityEngine.Events;

namespace LorvaTor.InputMapping
{
	/// <summary>Joins a list of shortcuts and the key states they react to with the action they trigger.</summary>
	[Serializable]
	public class InputBinding
	{
		[Tooltip("Shortcuts that trigger the action.")]
		public InputShortcutList ShortcutList;
		[Tooltip("Key states that trigger the action.")]
		public EKeyState TriggerKeyState = EKeyState.Down;
		[SerializeField]
		[Tooltip("What the binding does.")]
		private UnityEvent m_Action = new UnityEvent();

		/// <summary>Runs the binding's action.</summary>
		public void Action()
		{
			m_Action.Invoke();
		}
	}
}
