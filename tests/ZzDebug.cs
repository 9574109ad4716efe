using System;
using System.IO;
using System.Linq;
using Host;
using LorvaTor;
using LorvaTor.StateMachine;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
namespace Tests
{
	public class ZzDebug : EngineTest
	{
		private readonly ITestOutputHelper o;
		public ZzDebug(ITestOutputHelper aO) { o = aO; }
		bool shownAny(string n) { return Frontend.ShownScreens().Any(x => x.GetType().Name == n); }
		string States(IState s) { var m = s as SimpleStateMachine; return s == null ? "null" : (m == null ? s.ToString() : m.name + ">" + States(m.CurrentState)); }
		[Fact]
		public void Dump()
		{
			var w = new StringWriter();
			EngineLoop.FixedStep = 0.1f; Boot.Relaunch(); var f = new Frontend(w); f.RunBoot();
			foreach (var c in File.ReadAllLines("/tmp/dbg.txt")) { try { if (c.StartsWith("until ")) EngineLoop.RunUntil(() => Frontend.ShownScreens().Any(x => x.GetType().Name == c.Substring(6)), 120f); else if (c.StartsWith("wait")) EngineLoop.RunSeconds(float.Parse(c.Substring(5))); else f.Execute(c); } catch (Exception e) { o.WriteLine("ERR " + c + " " + e.Message); } }
			var g = GameManager.Instance.Game;
			string last = "";
			for (int i = 0; i < 6000 && !shownAny("ResultScreen") && g.GameData.GenerationLevel < 3; i++)
			{
				EngineLoop.RunSeconds(0.5f);
				var shown = Frontend.ShownScreens().Select(x => x.GetType().Name).ToList();
				string cmd = null;
				if (shown.Contains("GenericPopup")) cmd = "press GenericPopup.DefaultYesButton";
				else if (shown.Contains("CorporationSelectionPopup")) cmd = "press CorporationCard.SelectCorporation";
				else if (shown.Contains("CardSelectionScreen")) cmd = "press CardSelectionScreen.OnConfirmSelected";
				else if (UnityEngine.Object.FindObjectOfType<HUD_EndTurnPanel>() != null) cmd = "press HUD_EndTurnPanel.OnEndTurnSelected";
				if (cmd != null) { try { f.Execute(cmd); } catch (Exception e) { o.WriteLine("ERR " + cmd + " " + e.Message); } }
				var sm = (SimpleStateMachine)GameTypes.GetValue(g.GameFlow, "m_StateMachine");
				string st = States(sm) + " cur=" + g.GameInfo.CurrentPlayerLocalId + " gen=" + g.GameData.GenerationLevel;
				if (st != last && !st.Contains(">Action>")) o.WriteLine(i + " " + st);
				last = st;
			}
			var ph = g.GetState<ProductionPhase>();
			if (ph != null) o.WriteLine("prod handling=" + GameTypes.GetValue(ph, "m_HandlingPlayerProductionPhase") + " ready=" + ph.PlayerReadyCount + " anim=" + GameTypes.GetValue(ph, "m_ReadyForProductionAnimation"));
			o.WriteLine("screens: " + string.Join(",", Frontend.ShownScreens().Select(x => x.GetType().Name)) + " O=" + g.GameData.OxygenLevel.Value + " T=" + g.GameData.TemperatureLevel.Value + " W=" + g.GameData.OceanLevel.Value);
			o.WriteLine("hand=" + g.GameData.GetPlayerBoardData(1).HandCards.Count + " mc=" + g.GameData.GetPlayerBoardData(1).ResourceBank[EResourceType.MegaCredit].Quantity + " gen=" + g.GameData.GenerationLevel);
			foreach (var c in File.ReadAllLines("/tmp/dbg2.txt")) { try { if (c.StartsWith("until ")) EngineLoop.RunUntil(() => shownAny(c.Substring(6)), 60f); else if (c.StartsWith("wait")) EngineLoop.RunSeconds(float.Parse(c.Substring(5))); else f.Execute(c); o.WriteLine("> " + c); } catch (Exception e) { o.WriteLine("ERR " + c + " " + e.Message); } }
			var g2 = GameManager.Instance.Game;
			if (g2 != null) o.WriteLine("after: hand=" + g2.GameData.GetPlayerBoardData(1).HandCards.Count + " mc=" + g2.GameData.GetPlayerBoardData(1).ResourceBank[EResourceType.MegaCredit].Quantity + " gen=" + g2.GameData.GenerationLevel + " " + States((SimpleStateMachine)GameTypes.GetValue(g2.GameFlow, "m_StateMachine")));
			o.WriteLine(w.ToString().Split('\n').Where(l => true).Aggregate("", (a, b) => a + b + "\n"));
		}
	}
}
