/*
 * Runs the in-game option buttons as a one-at-a-time toggle, tracked in m_SelectedType, which
 * holds the open type or None. Each GameOptionsButton registers itself by type. Selecting a type
 * closes whatever category was open, then opens the hamburger menu, player logger or chat for the
 * new one. Start hides chat when the game is offline and resizes the top button bar for the
 * screen's aspect ratio. The unread-chat icon follows the chat screen's event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOptionScreen : LorvaTor.ScreenModule.BaseScreen {
	[Header("References")]
	public HUD_HamburgerButton HamburgerMenu = null;
	public HUD_PlayerLogger PlayerLoggerMenu = null;
	public InGameChatScreen ChatMenu = null;
	public Image ChatNewMessgeIcon = null;
	public Image BlackOverlay = null;
	public Button BackgroundBackButton = null;
	public RectTransform TopButtons = null;

	private Dictionary<GameOptionsButton.EGameOptionButtonType, GameOptionsButton> m_RegisteredButtons = new Dictionary<GameOptionsButton.EGameOptionButtonType, GameOptionsButton>();
	private GameOptionsButton.EGameOptionButtonType m_SelectedType = GameOptionsButton.EGameOptionButtonType.None;

	private const float ASPECT_RATIO_16_9 = 1.777f;
	private const float ASPECT_RATIO_4_3 = 1.330f;

	public override bool OnBackButtonClick() {
		return false;
	}

	/// <summary>
	/// Sends the open type again, which takes the toggle-off branch of OnButtonSelected and closes
	/// it.
	/// </summary>
	public void OnBackgroundBackClick() {
		OnButtonSelected(m_SelectedType);
	}

	public void Start() {
		if (GameManager.Instance.Game.GameInfo.IsOnline) {
			ChatMenu.Initialize();
			ChatMenu.OnUnreadMessageReceive += DisplayUnreadMessageIcon;
		} else {
			ChatMenu.gameObject.SetActive(false);
			// Indexes the dictionary directly, so the chat button must already be registered when
			// Start runs.
			m_RegisteredButtons[GameOptionsButton.EGameOptionButtonType.ChatButton].gameObject.SetActive(false);
		}
		
		HideUnreadMessageIcon();

        float ratio = (float)Screen.width / (float)Screen.height;
        // Screens wider than 16:9 keep the layout as set, while narrower ones interpolate by t =
        // (ratio - 4:3) / (16:9 - 4:3). At 4:3, t is 0, giving y = 409 and height 65.25. At 16:9,
        // t is 1, giving y = 392.5 and height 90. A ratio of about 1.5535 gives t = 0.5, y =
        // 400.75 and height 77.625. Ratios under 4:3 make t negative and extrapolate.
        if (ratio <= ASPECT_RATIO_16_9) {
            TopButtons.anchoredPosition = new Vector2(TopButtons.anchoredPosition.x, (392.5f + 16.5f * (1.0f - (ratio - ASPECT_RATIO_4_3) / (ASPECT_RATIO_16_9 - ASPECT_RATIO_4_3))));
            TopButtons.sizeDelta = new Vector2(TopButtons.sizeDelta.x, (65.25f + 24.75f * ((ratio - ASPECT_RATIO_4_3) / (ASPECT_RATIO_16_9 - ASPECT_RATIO_4_3))));
		}
	}

	protected override void OnDestroy() {
		base.OnDestroy();
		// Also runs in offline games, where the handler was never added, and removing it then has
		// no effect.
		ChatMenu.OnUnreadMessageReceive -= DisplayUnreadMessageIcon;
	}

	public void RegisterButton(GameOptionsButton aButtonToRegister) {
		// Add throws on a duplicate key, so only one button per type can be registered.
		m_RegisteredButtons.Add(aButtonToRegister.ButtonType, aButtonToRegister);
	}

	public void OnButtonSelected(int aGameOptionButtonType) {
		// Integer values that match no registered button are ignored here.
		GameOptionsButton.EGameOptionButtonType _EGameOptionButtonType = (GameOptionsButton.EGameOptionButtonType)aGameOptionButtonType;

		if (!m_RegisteredButtons.ContainsKey(_EGameOptionButtonType)) {
			return;
		}
		OnButtonSelected(_EGameOptionButtonType);
	}

	public void OnButtonSelected(GameOptionsButton.EGameOptionButtonType aTypeSelected) {
		// Choosing the open type again closes it and leaves nothing selected.
		if (m_SelectedType == aTypeSelected) {
			m_RegisteredButtons[aTypeSelected].SelectButton(false);
			HideCategory(aTypeSelected);
			m_SelectedType = GameOptionsButton.EGameOptionButtonType.None;
			return;
		}

		if (m_RegisteredButtons.ContainsKey(m_SelectedType)) {
			m_RegisteredButtons[m_SelectedType].SelectButton(false);
			HideCategory(m_SelectedType);
		}

		// The new type is stored even when no button is registered for it, so the old selection is
		// closed and nothing opens.
		m_SelectedType = aTypeSelected;

		if (m_RegisteredButtons.ContainsKey(m_SelectedType)) {
			m_RegisteredButtons[m_SelectedType].SelectButton(true);
			SelectCategory(m_SelectedType);
		}
	}

	private void SelectCategory(GameOptionsButton.EGameOptionButtonType aGameOptionType) {
		switch (aGameOptionType) {
			case GameOptionsButton.EGameOptionButtonType.HamburgerButton:
				ShowHamburgerMenu();
				break;

			case GameOptionsButton.EGameOptionButtonType.LoggerButton:
				PlayerLoggerMenu.Show();
				break;

			case GameOptionsButton.EGameOptionButtonType.ChatButton:
				ShowChatMenu();
				break;
		}
		// Activated on every open, including types with no case above, and deactivated again in
		// HideCategory.
		BackgroundBackButton.gameObject.SetActive(true);
	}

	private void HideCategory(GameOptionsButton.EGameOptionButtonType aGameOptionType) {
		switch (aGameOptionType) {
			case GameOptionsButton.EGameOptionButtonType.HamburgerButton:
				HideHamburgerMenu();
				break;

			case GameOptionsButton.EGameOptionButtonType.LoggerButton:
				PlayerLoggerMenu.Hide();
				break;

			case GameOptionsButton.EGameOptionButtonType.ChatButton:
				HideChatMenu();
				break;
		}
		BackgroundBackButton.gameObject.SetActive(false);
	}

	private void ShowHamburgerMenu() {
		HamburgerMenu.OnHamburgerPress(true);
	}

	private void HideHamburgerMenu() {
		HamburgerMenu.OnHamburgerPress(false);
	}

	private void ShowChatMenu() {
		ChatMenu.ShowChat();
		// Opening the chat counts as reading it, so the unread marker is cleared.
		HideUnreadMessageIcon();
	}

	private void HideChatMenu() {
		ChatMenu.HideChat();
	}

	public void DisplayUnreadMessageIcon() {
		if (ChatNewMessgeIcon != null) {
			ChatNewMessgeIcon.gameObject.SetActive(true);
		}
	}

	public void HideUnreadMessageIcon() {
		if (ChatNewMessgeIcon != null) {
			ChatNewMessgeIcon.gameObject.SetActive(false);
		}
	}

	public void ShowBlackOverlay() {
		BlackOverlay.gameObject.SetActive(true);
	}

	public void HideBlackOverlay() {
		BlackOverlay.gameObject.SetActive(false);
	}
}
