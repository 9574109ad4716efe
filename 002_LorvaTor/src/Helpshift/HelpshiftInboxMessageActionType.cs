/*
 * Actions an inbox message may request; UNKNOWN holds value zero, which is the default for an
 * unset field.
 */
using Helpshift;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Helpshift
{
	public enum HelpshiftInboxMessageActionType
	{
		UNKNOWN,
		OPEN_DEEP_LINK,
		SHOW_FAQS,
		SHOW_FAQ_SECTION,
		SHOW_CONVERSATION,
		SHOW_SINGLE_FAQ,
		SHOW_ALERT_TO_RATE_APP
	}
}
