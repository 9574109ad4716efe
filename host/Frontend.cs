using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
	/// <summary>
	/// The text front end: reads one command a line and does what a player's hand would do on the
	/// shown screens (press a button, type in a field, press a key, tap a tile), running the frame
	/// loop between commands and until the game quits.
	/// </summary>
	public class Frontend
	{
		#region Attributes

		/// <summary>Simulated seconds run after each command, as a player takes between two actions.</summary>
		public const float STEP_SECONDS = 1f;

		/// <summary>The longest an until command waits.</summary>
		public const float UNTIL_SECONDS = 300f;

		/// <summary>The longest the boot may take before the commands are read.</summary>
		public const float BOOT_SECONDS = 30f;

		/// <summary>Simulated seconds run once the launcher is done, as a player watches the intro.</summary>
		public const float INTRO_SECONDS = 5f;

		/// <summary>Messages the engine sends by itself, not a button's target.</summary>
		private static readonly HashSet<string> ENGINE_MESSAGES = new HashSet<string>
		{
			"Awake", "Start", "Update", "LateUpdate", "FixedUpdate", "OnEnable", "OnDisable", "OnDestroy", "OnGUI",
			"OnApplicationQuit", "OnApplicationPause", "OnApplicationFocus", "InitInfo", "OnFocus",
		};

		private readonly TextWriter m_Out;

		#endregion

		#region Methods

		public Frontend( TextWriter aOut )
		{
			m_Out = aOut;
		}

		/// <summary>Runs the boot's frames, until the launcher is gone (its work done) or the time is out, then the intro's.</summary>
		public void RunBoot()
		{
			EngineLoop.RunUntil( () => Boot.Launcher == null, BOOT_SECONDS );
			EngineLoop.RunSeconds( INTRO_SECONDS );
		}

		/// <summary>
		/// Runs frames for that many seconds of real time, as a player waits: the online services
		/// answer on other threads meanwhile, which simulated time alone would outrun. A local game
		/// waits on nothing outside: its seconds run at the frame loop's own pace.
		/// </summary>
		private void Wait( float aSeconds )
		{
			if ( GameManager.IsInstantiated && GameManager.Instance.Game != null && !GameManager.Instance.Game.GameInfo.IsOnline )
			{
				EngineLoop.RunSeconds( aSeconds );
				return;
			}
			RealTime( aSeconds, () => false );
		}

		/// <summary>Runs frames at the pace of real time until the condition holds, that many seconds at most.</summary>
		private static void RealTime( float aSeconds, Func<bool> aDone )
		{
			var lClock = System.Diagnostics.Stopwatch.StartNew();
			float lStart = Time.unscaledTime;
			EngineLoop.RunUntil( () =>
			{
				int lAhead = (int)( ( Time.unscaledTime - lStart ) * 1000f - lClock.ElapsedMilliseconds );
				if ( lAhead > 0 )
				{
					System.Threading.Thread.Sleep( lAhead );
				}
				return aDone();
			}, aSeconds );
		}

		/// <summary>
		/// Runs frames as wait does until a screen or a shown screen's part of that name is shown or a
		/// shown screen's visible text holds aText, UNTIL_SECONDS at most, then says whether it came:
		/// what another player or the services do takes no fixed time.
		/// </summary>
		private void Until( string aText )
		{
			Func<bool> lShown = () => ShownScreens().Any( s => s.GetType().Name == aText
				|| s.GetComponentsInChildren<MonoBehaviour>().Any( p => p.GetType().Name == aText )
				|| s.GetComponentsInChildren<Graphic>().Any( g => ( TextOf( g ) ?? "" ).Contains( aText ) ) );
			for ( float lWaited = 0f; lWaited < UNTIL_SECONDS && !lShown(); lWaited += 0.2f )
			{
				Wait( 0.2f );
			}
			// One frame more, so that what showed has started.
			EngineLoop.Frame();
			m_Out.WriteLine( ( lShown() ? "shown: " : "not shown: " ) + aText );
		}

		/// <summary>
		/// Reads and runs the commands until the input ends or the game quits. While no command has
		/// come (a person thinking, another client's turn), the frames go on at the pace of real time,
		/// as the engine's do: an online game takes in what the others did meanwhile.
		/// </summary>
		public void Run( TextReader aIn )
		{
			var lLines = new System.Collections.Concurrent.BlockingCollection<string>();
			new System.Threading.Thread( () =>
			{
				for ( string lRead; ( lRead = aIn.ReadLine() ) != null; )
				{
					lLines.Add( lRead );
				}
				lLines.CompleteAdding();
			} ) { IsBackground = true }.Start();
			while ( !EngineLoop.QuitRequested && !lLines.IsCompleted )
			{
				if ( !lLines.TryTake( out string lLine ) )
				{
					RealTime( UNTIL_SECONDS, () => lLines.Count > 0 || lLines.IsAddingCompleted || EngineLoop.QuitRequested );
					continue;
				}
				lLine = lLine.Trim();
				if ( lLine.Length == 0 || lLine.StartsWith( "#" ) )
				{
					continue;
				}
				m_Out.WriteLine( "> " + lLine );
				try
				{
					Execute( lLine );
				}
				catch ( Exception e )
				{
					m_Out.WriteLine( "error: " + ( e is TargetInvocationException && e.InnerException != null ? e.InnerException : e ).Message );
					EngineLoop.RunSeconds( STEP_SECONDS );
				}
			}
			m_Out.WriteLine( EngineLoop.QuitRequested ? "game quit" : "end of input" );
		}

		/// <summary>Runs one command, then a step of frames.</summary>
		public void Execute( string aLine )
		{
			string[] lParts = aLine.Split( new[] { ' ' }, 2 );
			string lRest = lParts.Length > 1 ? lParts[ 1 ].Trim() : string.Empty;
			switch ( lParts[ 0 ] )
			{
				case "screens":
					PrintScreens();
					return;
				case "press":
					Press( lRest );
					break;
				case "type":
					Type( lRest );
					break;
				case "key":
					Input.PressKey( (KeyCode)System.Enum.Parse( typeof( KeyCode ), lRest, true ) );
					break;
				case "tap":
					Tap( lRest );
					break;
				case "wait":
					Wait( float.Parse( lRest, CultureInfo.InvariantCulture ) );
					return;
				case "until":
					Until( lRest );
					return;
				case "quit":
					// The window is closed: the game gets OnApplicationQuit and may cancel it.
					Application.Quit();
					break;
				default:
					throw new ArgumentException( "unknown command " + lParts[ 0 ] + " (screens, press, type, key, tap, wait, until, quit)" );
			}
			EngineLoop.RunSeconds( STEP_SECONDS );
		}

		#endregion

		#region Screens

		/// <summary>The shown (active) screens, top first: higher layer first, newer first within a layer.</summary>
		public static List<MonoBehaviour> ShownScreens()
		{
			Type lManagerType = GameTypes.Find( "LorvaTor.ScreenModule.ScreenManager" );
			Object lManager = lManagerType == null ? null : Object.FindObjectOfType( lManagerType );
			if ( lManager == null )
			{
				return new List<MonoBehaviour>();
			}
			var lOrder = ( (IEnumerable)GameTypes.GetValue( lManager, "m_ShowedScreensOrder" ) ).Cast<MonoBehaviour>().ToList();
			object lMap = GameTypes.GetValue( lManager, "ScreenMap" );
			MethodInfo lGetElement = lMap.GetType().GetMethod( "GetScreenElement" );
			return lOrder.Where( s => s != null && s.gameObject.activeInHierarchy )
				.Select( ( s, i ) => new { Screen = s, Index = i, Layer = Layer( lGetElement, lMap, s ) } )
				.OrderByDescending( x => x.Layer ).ThenByDescending( x => x.Index )
				.Select( x => x.Screen ).ToList();
		}

		private static int Layer( MethodInfo aGetElement, object aMap, MonoBehaviour aScreen )
		{
			object lScreenId = aScreen.GetType().GetProperty( "ScreenEnumValue" ).GetValue( aScreen );
			object lElement = aGetElement.Invoke( aMap, new[] { lScreenId } );
			return Convert.ToInt32( GameTypes.GetValue( lElement, "ScreenLayer" ) );
		}

		/// <summary>Prints each shown screen with its visible texts, its buttons' methods and its fields a hand can set.</summary>
		private void PrintScreens()
		{
			foreach ( MonoBehaviour lScreen in ShownScreens() )
			{
				object lId = lScreen.GetType().GetProperty( "ScreenEnumValue" ).GetValue( lScreen );
				m_Out.WriteLine( lScreen.GetType().Name + " (" + lId + ")" );
				foreach ( Component lText in lScreen.GetComponentsInChildren<Graphic>() )
				{
					string lValue = TextOf( lText );
					if ( !string.IsNullOrEmpty( lValue ) )
					{
						m_Out.WriteLine( "  text " + lText.gameObject.name + ": " + lValue.Replace( "\n", " " ) );
					}
				}
				PrintMethods( lScreen, lScreen.GetType().Name );
				foreach ( MonoBehaviour lPart in lScreen.GetComponentsInChildren<MonoBehaviour>() )
				{
					if ( lPart != lScreen && lPart.GetType().Assembly == GameTypes.Game && !TemplateBuilder.IsScreen( lPart.GetType() )
						&& !( lPart.GetType().Namespace ?? "" ).StartsWith( "I2" ) )
					{
						PrintMethods( lPart, lPart.gameObject.name );
					}
				}
				foreach ( Animator lAnimator in lScreen.GetComponentsInChildren<Animator>() )
				{
					if ( lAnimator.gameObject != lScreen.gameObject )
					{
						// A toggle drawn by an animator shows its state in the IsActive flag.
						m_Out.WriteLine( "  animator " + PathOf( lScreen, lAnimator ) + " IsActive=" + lAnimator.GetBool( "IsActive" ) );
					}
				}
				foreach ( Selectable lSelectable in lScreen.GetComponentsInChildren<Selectable>() )
				{
					string lValue = ValueOf( lSelectable );
					if ( lValue != null || lSelectable is Button )
					{
						m_Out.WriteLine( "  " + lSelectable.GetType().Name.ToLowerInvariant() + " " + PathOf( lScreen, lSelectable ) +
							( lValue != null ? " = " + lValue : "" ) + ( lSelectable.IsInteractable() ? "" : " (disabled)" ) );
					}
				}
			}
		}

		private void PrintMethods( MonoBehaviour aTarget, string aName )
		{
			List<string> lMethods = ButtonMethods( aTarget.GetType() )
				.Select( m => m.Name + "(" + string.Join( ", ", m.GetParameters().Select( p => p.ParameterType.Name ) ) + ")" )
				.Distinct().ToList();
			if ( lMethods.Count > 0 )
			{
				m_Out.WriteLine( "  " + ( aName == aTarget.GetType().Name ? aName : aName + " [" + aTarget.GetType().Name + "]" ) + ": " + string.Join( ", ", lMethods ) );
			}
		}

		/// <summary>The public methods of the game's classes of the type that a button can call (void, plain arguments).</summary>
		private static IEnumerable<MethodInfo> ButtonMethods( Type aType )
		{
			for ( Type lType = aType; lType != null && lType.Assembly == GameTypes.Game; lType = lType.BaseType )
			{
				foreach ( MethodInfo lMethod in lType.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly ) )
				{
					if ( !lMethod.IsSpecialName && !lMethod.IsGenericMethodDefinition && lMethod.ReturnType == typeof( void )
						&& !ENGINE_MESSAGES.Contains( lMethod.Name ) && lMethod.GetParameters().Length <= 1
						&& lMethod.GetParameters().All( p => IsPlain( p.ParameterType ) ) )
					{
						yield return lMethod;
					}
				}
			}
		}

		private static bool IsPlain( Type aType )
		{
			return aType == typeof( string ) || aType == typeof( int ) || aType == typeof( float ) || aType == typeof( bool ) || aType.IsEnum
				|| typeof( Object ).IsAssignableFrom( aType ) || aType == typeof( PointerEventData );
		}

		private static string TextOf( Component aGraphic )
		{
			PropertyInfo lText = aGraphic.GetType().GetProperty( "text" );
			return lText == null ? null : lText.GetValue( aGraphic ) as string;
		}

		private static string ValueOf( Selectable aSelectable )
		{
			switch ( aSelectable )
			{
				case Slider lSlider: return lSlider.value.ToString( CultureInfo.InvariantCulture );
				case Scrollbar lScrollbar: return lScrollbar.value.ToString( CultureInfo.InvariantCulture );
				case Toggle lToggle: return lToggle.isOn.ToString();
				case InputFieldBase lInput: return "\"" + lInput.text + "\"";
			}
			return null;
		}

		/// <summary>Object names from the screen down to the component, dot-separated (the screen's own name left out).</summary>
		private static string PathOf( Component aScreen, Component aPart )
		{
			var lNames = new List<string>();
			for ( Transform lNode = aPart.transform; lNode != null && lNode != aScreen.transform; lNode = lNode.parent )
			{
				lNames.Insert( 0, lNode.gameObject.name );
			}
			return aScreen.GetType().Name + "." + string.Join( ".", lNames );
		}

		#endregion

		#region Hands

		/// <summary>
		/// press Target.Member [args]: calls the public method on the shown screen of that class (or
		/// a part of a shown screen, by its class or object name), as its button would; a member
		/// naming a button (field or child object) clicks that button.
		/// </summary>
		private void Press( string aCommand )
		{
			SplitTarget( aCommand, out string lTarget, out string lMember, out string lArgs );
			foreach ( MonoBehaviour lPart in Parts( lTarget ) )
			{
				MethodInfo lMethod = ButtonMethods( lPart.GetType() ).FirstOrDefault( m => m.Name == lMember
					&& ( m.GetParameters().Length == 1 ) == ( lArgs.Length > 0 || m.GetParameters().Any( p => typeof( Object ).IsAssignableFrom( p.ParameterType ) || p.ParameterType == typeof( PointerEventData ) ) ) );
				if ( lMethod != null )
				{
					lMethod.Invoke( lPart, lMethod.GetParameters().Select( p => Argument( lPart, p.ParameterType, lArgs ) ).ToArray() );
					return;
				}
				Button lButton = Member( lPart, lMember )?.GetComponent<Button>();
				if ( lButton != null )
				{
					lButton.OnPointerClick( null );
					return;
				}
			}
			throw new ArgumentException( "no shown " + lTarget + " with a button " + lMember );
		}

		/// <summary>type Target.field text: sets the input field (or slider, toggle, the drop-down's option of that name) as a hand would, then ends the edit.</summary>
		private void Type( string aCommand )
		{
			SplitTarget( aCommand, out string lTarget, out string lMember, out string lText );
			foreach ( MonoBehaviour lPart in Parts( lTarget ) )
			{
				GameObject lObj = Member( lPart, lMember );
				if ( lObj == null )
				{
					continue;
				}
				if ( lObj.GetComponent<InputFieldBase>() is InputFieldBase lInput )
				{
					lInput.text = lText;
					lInput.EndEdit();
				}
				else if ( lObj.GetComponent<Slider>() is Slider lSlider )
				{
					lSlider.value = float.Parse( lText, CultureInfo.InvariantCulture );
				}
				else if ( lObj.GetComponent<Scrollbar>() is Scrollbar lScrollbar )
				{
					lScrollbar.value = float.Parse( lText, CultureInfo.InvariantCulture );
				}
				else if ( lObj.GetComponent<Toggle>() is Toggle lToggle )
				{
					lToggle.isOn = bool.Parse( lText );
				}
				else if ( lObj.GetComponent<Dropdown>() is Dropdown lDropdown )
				{
					// The option of that name.
					lDropdown.value = lDropdown.options.FindIndex( o => o.text == lText );
				}
				else
				{
					continue;
				}
				return;
			}
			throw new ArgumentException( "no shown " + lTarget + " with an input " + lMember );
		}

		/// <summary>tap id: a touch on the board tile of that id, at its place on screen, read by the game's InputManager.</summary>
		private void Tap( string aTileId )
		{
			Type lTileType = GameTypes.Get( "HexagonalBoardTile" );
			foreach ( Component lTile in Object.FindObjectsOfType( lTileType ).Cast<Component>() )
			{
				object lId = lTileType.GetProperty( "BoardTileID" )?.GetValue( lTile ) ?? GameTypes.GetValue( lTile, "BoardTileID" );
				if ( lId != null && lId.ToString() == aTileId )
				{
					Camera lCamera = Camera.main;
					Vector3 lPoint = lCamera != null ? lCamera.WorldToScreenPoint( lTile.transform.position ) : lTile.transform.position;
					Input.Tap( new Vector2( lPoint.x, lPoint.y ) );
					return;
				}
			}
			throw new ArgumentException( "no tile " + aTileId );
		}

		/// <summary>Splits "Target.Member args" (the target may hold dots: its last dot ends it).</summary>
		private static void SplitTarget( string aCommand, out string aTarget, out string aMember, out string aArgs )
		{
			// A filter's value may hold spaces: the arguments begin after it.
			int lSpace = aCommand.IndexOf( ' ', Math.Max( 0, aCommand.IndexOf( ']' ) ) );
			string[] lParts = lSpace < 0 ? new[] { aCommand } : new[] { aCommand.Substring( 0, lSpace ), aCommand.Substring( lSpace + 1 ) };
			aArgs = lParts.Length > 1 ? lParts[ 1 ].Trim() : string.Empty;
			int lDot = lParts[ 0 ].LastIndexOf( '.' );
			if ( lDot <= 0 )
			{
				throw new ArgumentException( "expected Target.Member" );
			}
			aTarget = lParts[ 0 ].Substring( 0, lDot );
			aMember = lParts[ 0 ].Substring( lDot + 1 );
		}

		/// <summary>
		/// The shown screens of that class, top first, then the game parts of shown screens whose
		/// class or object name (or dotted path under the screen) is the target, then the active
		/// scene's parts of that class.
		/// </summary>
		private static IEnumerable<MonoBehaviour> Parts( string aTarget )
		{
			// Target[Member=value]: only the parts whose member of that name shows that value (one card among the previews).
			int lBracket = aTarget.IndexOf( '[' );
			if ( lBracket > 0 && aTarget.EndsWith( "]" ) )
			{
				string[] lFilter = aTarget.Substring( lBracket + 1, aTarget.Length - lBracket - 2 ).Split( '=' );
				return AllParts( aTarget.Substring( 0, lBracket ) ).Where( p => lFilter.Length == 2 && MemberText( p, lFilter[ 0 ] ) == lFilter[ 1 ] );
			}
			return AllParts( aTarget );
		}

		/// <summary>The part's member of that name as text, else that of a part it stands in (a card preview's panels answer to its card).</summary>
		private static string MemberText( MonoBehaviour aPart, string aMember )
		{
			for ( Transform lNode = aPart.transform; lNode != null; lNode = lNode.parent )
			{
				foreach ( MonoBehaviour lOwner in lNode.GetComponents<MonoBehaviour>() )
				{
					object lValue = GameTypes.GetValue( lOwner, aMember ) ?? lOwner.GetType().GetProperty( aMember )?.GetValue( lOwner );
					if ( lValue != null )
					{
						return lValue is TMPro.TMP_Text lText ? lText.text : lValue.ToString();
					}
				}
			}
			return null;
		}

		private static IEnumerable<MonoBehaviour> AllParts( string aTarget )
		{
			List<MonoBehaviour> lScreens = ShownScreens();
			foreach ( MonoBehaviour lScreen in lScreens.Where( s => s.GetType().Name == aTarget ) )
			{
				yield return lScreen;
			}
			foreach ( MonoBehaviour lScreen in lScreens )
			{
				foreach ( MonoBehaviour lPart in lScreen.GetComponentsInChildren<MonoBehaviour>() )
				{
					if ( lPart != lScreen && lPart.GetType().Assembly == GameTypes.Game
						&& ( lPart.GetType().Name == aTarget || lPart.gameObject.name == aTarget || PathOf( lScreen, lPart ) == aTarget ) )
					{
						yield return lPart;
					}
				}
			}
			// Then those of the active scene's objects, which no screen holds (a test scene's loader).
			foreach ( GameObject lRoot in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects() )
			{
				foreach ( MonoBehaviour lPart in lRoot.GetComponentsInChildren<MonoBehaviour>().Where( p => p.GetType().Name == aTarget ) )
				{
					yield return lPart;
				}
			}
		}

		/// <summary>The object a member names: a field holding an object or component, else a child object of that name.</summary>
		private static GameObject Member( MonoBehaviour aPart, string aMember )
		{
			object lValue = GameTypes.GetValue( aPart, aMember );
			if ( lValue is GameObject lObj && lObj != null )
			{
				return lObj;
			}
			if ( lValue is Component lComponent && lComponent != null )
			{
				return lComponent.gameObject;
			}
			return aPart.GetComponentsInChildren<Transform>().FirstOrDefault( t => t.gameObject.name == aMember )?.gameObject;
		}

		/// <summary>A button's argument from its text: numbers, words, enum names; an object argument is the part's own component of that type; a pointer event, the pointer over the part.</summary>
		private static object Argument( MonoBehaviour aPart, Type aType, string aText )
		{
			if ( typeof( Object ).IsAssignableFrom( aType ) )
			{
				return aText.Length > 0
					? aPart.GetComponentsInChildren( aType ).Cast<Component>().FirstOrDefault( c => c.gameObject.name == aText )
					: aPart.GetComponentInChildren( aType );
			}
			if ( aType == typeof( string ) )
			{
				return aText;
			}
			if ( aType == typeof( PointerEventData ) )
			{
				// The pointer coming over the part (its tooltip), no click.
				return new PointerEventData( EventSystem.current );
			}
			if ( aType.IsEnum )
			{
				return System.Enum.Parse( aType, aText, true );
			}
			return Convert.ChangeType( aText, aType, CultureInfo.InvariantCulture );
		}

		#endregion
	}
}
