using System;

/// <summary>
/// Associates a tutorial popup with its type
/// </summary>
[Serializable]
public struct PopupByType
{
	/// <summary>
	/// Serializable so Unity can store and edit these pairs in the inspector.
	/// </summary>
	public ETutorialPopupType PopupType;
	public TutorialPopup Popup;
}
