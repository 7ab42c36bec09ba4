/*
 * Runs scripted dialog sequences: it loads a script, either from StreamingAssets for the chosen
 * language or passed in whole for event dialogs, parses its styles block into DialogStyle entries,
 * then plays one named section at a time. PlaySequence reads the line at curEventIndex by its
 * markers (commands, terminators, choices, jumps, awaited player actions, conditionals, reward
 * notices, statements and styled speech). It then either advances at once by bumping the index and
 * recursing, or stops until a button handler, a coroutine or a PlayerActionTracker event advances
 * it. The script text, section lines, index and spawned renderers are shared state that every path
 * changes, so StartDialog must run first: it sets the data, the styles and the Entry section
 * before the delayed first PlaySequence. Layout and interaction mode decide which UI groups,
 * panels and spotlight masks are visible and where renderers are parented, and EndDialog or
 * CancelDialog tears it all down.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using Google2u;

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using NativeDataCollection;

/// <summary>
/// Only the first instance to run Awake is stored in Instance; any later instance destroys its own
/// GameObject.
/// </summary>
public class DialogMenu : MonoBehaviour
{
	// Delegate Events ----------------------------------------------------------------------------

	public delegate void DelDialogMenu(DialogMenuEvent dialogEvent);
	public delegate void PlayerActionEvent();

	/// <summary>
	/// Raised by the two choice buttons, and by NextResponse in place of advancing while the latest
	/// text renderer has not finished.
	/// </summary>
	public static event PlayerActionEvent OnPlayerAction;
	/// <summary>
	/// Receives Show when a dialog starts and Hide when it ends or is cancelled; the
	/// !=LockScrollers and !=UnlockScrollers commands raise Show and Hide mid-sequence too.
	/// </summary>
	public static event DelDialogMenu OnDialogMenuEvent;

	// Dialogue data-related -----

	private bool isTutorial;
	/// <summary>
	/// Selects the combat or regular mask in every SetInteractionMode call; only SetupSpotlight
	/// sets it, and the value persists into later dialogs until the next spotlight command.
	/// </summary>
	private bool useCombatSpotlight;
	public DialogTriggerManager dialogTriggerManager;

	// Content Layout and Parsing -----

	public DialogLayout dialogLayout;
	/// <summary>
	/// Prefabs for speech lines, statements and reward notices; PlaySequence calls Render on the
	/// matching renderer component of each instance.
	/// </summary>
	public GameObject dialogRendererPrefab;
	public GameObject statementRendererPrefab;
	public GameObject noticeRendererPrefab;
	public Transform contentPanel;

	// String constants
	private const string rootPath = "DialogData/";

	/// <summary>
	/// Index into sequenceLines of the line PlaySequence reads. Handlers move it by one, by two to
	/// skip an alternative, or GetSequence resets it to zero.
	/// </summary>
	public int curEventIndex = 0;
	/// <summary>
	/// Renderers are instantiated here first, then LayoutDialogInstance moves each into the group
	/// of the current layout.
	/// </summary>
	public Transform tempDialogParent;

	/// <summary>
	/// Full-screen image whose colour the fade coroutines lerp toward clear or opaque black.
	/// </summary>
	[Header("Effects")]
	public Image fadeImage;
	public Transform shakeRoot;

	/// <summary>
	/// Handles kept so that a new delay or fade command stops a still-running coroutine of the same
	/// kind before starting another.
	/// </summary>
	private Coroutine delayRoutine;
	private Coroutine fadeInRoutine;
	private Coroutine fadeOutRoutine;

	[Header("Layout")]
	public GameObject threaded;
	public GameObject top;
	public GameObject mid;
	public GameObject bottom;

	/// <summary>
	/// Parents for renderers in each layout; in Top, Mid and Bottom the renderer is also moved to
	/// the group's position.
	/// </summary>
	public Transform threadedDialogGroup;
	public Transform topDialogGroup;
	public Transform midDialogGroup;
	public Transform bottomDialogGroup;

	// Interactivity and Triggers -----

	[Header("Interaction")]
	public GameObject singleOption;
	/// <summary>
	/// Two-button group shown for &amp;= lines; the single button acts as the next button in the
	/// Threaded layout.
	/// </summary>
	public GameObject doubleOption;
	public Text firstResponseLabel;
	public Text secondResponseLabel;

	/// <summary>
	/// SetInteractionMode turns all of these off, then turns on only those the current mode needs.
	/// </summary>
	public GameObject optionsPanel;
	public GameObject dimmedInteractionPanel;
	public GameObject clearInteractionPanel;

	/// <summary>
	/// True while DelayRoutine waits; the three response handlers refuse input while it is set.
	/// </summary>
	[SerializeField]
	private bool isDelaying = false;

	[Header("Mask")]
	public GameObject maskPanel;
	/// <summary>
	/// Moved onto and sized to the target by SetupSpotlight; the combat mask below is used when the
	/// spotlight is a combat one.
	/// </summary>
	public RectTransform spotlightMask;
	public GameObject combatMaskPanel;
	public RectTransform combatSpotlightMask;
	/// <summary>
	/// Shown only with regular spotlights, and hidden by the !=DisableMaskTag command.
	/// </summary>
	public GameObject maskTag;

	// Tutorial Killswitch ----------------------------------------------------

	[Header("Tutorial Skip Handler")]
	public UnityEngine.Object chloeDialog;
	public UnityEngine.Object sparkyDialog;

	// Singleton ----------------------------------------------------------------------------------

	private static DialogMenu _instance;
	public static DialogMenu Instance { get { return _instance; } }

	// Player Action ----------------------------------------------------------------------------------

	PlayerAction playerAction1 = PlayerAction.None;
	PlayerAction playerAction2 = PlayerAction.None;

	// Other Variables ----------------------------------------------------------------------------

	[SerializeField]
	private SpriteAtlas dialogAtlas = null;

	/// <summary>
	/// Whole script text: the file contents, or for event dialogs the string passed to StartDialog.
	/// Every parse step reads from it.
	/// </summary>
	public string data;
	private string curDialogFileName;
	/// <summary>
	/// Event dialogs take their script from the caller and skip the end-of-dialog trigger in
	/// EndDialog.
	/// </summary>
	private bool isEventDialog;

	public SpriteAtlas dialogPortraits;

	/// <summary>
	/// Set to Active by StartDialog and to Inactive by EndDialog or CancelDialog.
	/// </summary>
	public DialogState dialogState = DialogState.Inactive;
	/// <summary>
	/// Current panel mode. ShowOneOption reapplies it, and SetLayout(Threaded) changes it to Panel.
	/// </summary>
	public DialogInteractionMode interactionMode = DialogInteractionMode.Dimmed;
	/// <summary>
	/// Maps a style alias to a DialogStyle. LoadDialogStyles rebuilds it for each dialog, and
	/// speech lines look up their alias here.
	/// </summary>
	public Dictionary<string, DialogStyle> dialogStyles = new Dictionary<string, DialogStyle>();

	private string header;
	/// <summary>
	/// Lines of the current section, from its header to the first === End === after it.
	/// </summary>
	private string[] sequenceLines;

	/// <summary>
	/// Renderers spawned for the current view. DeleteAllLoadedDialogs destroys them and swaps in a
	/// new list, and NextResponse inspects the last one.
	/// </summary>
	private List<GameObject> loadedDialogRenderers = new List<GameObject>();

	/// <summary>
	/// Added to the parse offsets in LoadDialogStyles and GetSequence. Nothing in this class
	/// assigns it, so it keeps its default of zero.
	/// </summary>
	private int windowsOffset;

	// Initialization Methods ---------------------------------------------------------------------

	void Awake()
	{
		// First we check if there are any other instances conflicting
		if (_instance == null)
		{
			//If that is not the case, we set this instance to be the one
			_instance = this;
		}

		//Check if instance is not right,
		//i.e. if there is any other script attached to another object of same type.
		if (_instance != this)
		{
			// If that is the case, we destroy other instances
			Destroy(gameObject);
		}
	}

	// Start is called before the first frame update
	void Start()
	{
	}

	/// <summary>
	/// Removes the handler that a waiting ?~ line may have left on the static tracker event, which
	/// would otherwise keep calling into this destroyed object.
	/// </summary>
	void OnDestroy()
	{
		PlayerActionTracker.OnPlayerAction -= CheckPlayerAction;
	}

	/// <summary>
	/// Editor context-menu entry. Because it passes true, GameEditorSettings.testDialog is treated
	/// as event-dialog script text, not as a file name.
	/// </summary>
	[ContextMenu("Test Start")]
	void TestStart()
	{
		StartDialog(GameEditorSettings.testDialog, dialogLayout, interactionMode, true);
	}

	/// <summary>
	/// _fileName is a file name for normal dialogs but the full script text when _isEventDialog is
	/// true; passing null for the nullable flag makes .Value throw.
	/// </summary>
	public void StartDialog(string _fileName, DialogLayout _dialogLayout, DialogInteractionMode _interactionMode, bool? _isEventDialog = false)
	{
		curDialogFileName = _fileName;

		bool shouldSceneHop = false;
		isEventDialog = _isEventDialog.Value;

		if (isEventDialog)
		{
			shouldSceneHop = true;
		}

		if (OnDialogMenuEvent != null) OnDialogMenuEvent(DialogMenuEvent.Show);
		dialogState = DialogState.Active;

		MenuEventManager.Instance.ShowMenu("DialogMenu");

		PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewDialog);

		// The layout starts Hidden. A script shows a layout with !=SetLayout, or a two-option line
		// switches it to Threaded.
		SetLayout(DialogLayout.Hidden);
		SetInteractionMode(_interactionMode, useCombatSpotlight);

		if (!shouldSceneHop)
		{
			LoadTextFromFile(_fileName);
		}
		else
		{
			// Event dialogs carry their script inline, so no file is read.
			data = _fileName;
		}

		isTutorial = false;

		// Order matters: styles and the Entry section both parse data, so data must be set first,
		// and old renderers go before the new sequence spawns any.
		LoadDialogStyles();
		DeleteAllLoadedDialogs();
		GetSequence("Entry");

		// The first line plays 0.1 s later. Invoke finds the method by its string name, so
		// renaming PlaySequence would break this call without a compile error.
		Invoke("PlaySequence", 0.1f);
	}

	/// <summary>
	/// Same teardown as EndDialog, minus the end-of-dialog trigger.
	/// </summary>
	public void CancelDialog()
	{
		if (OnDialogMenuEvent != null) OnDialogMenuEvent(DialogMenuEvent.Hide);

		dialogState = DialogState.Inactive;

		Debug.Log("Cancelled Dialog");

		// Free mode turns on only the options panel.
		SetInteractionMode(DialogInteractionMode.Free, useCombatSpotlight);

		DeleteAllLoadedDialogs();

		playerAction1 = PlayerAction.None;
		playerAction2 = PlayerAction.None;

		MenuEventManager.Instance.HideMenu("DialogMenu", false);
	}

	public void EndDialog()
	{
		if (OnDialogMenuEvent != null) OnDialogMenuEvent(DialogMenuEvent.Hide);

		dialogState = DialogState.Inactive;

		Debug.Log("End Dialog");

		SetInteractionMode(DialogInteractionMode.Free, useCombatSpotlight);

		DeleteAllLoadedDialogs();

		// Only file-based dialogs hand off to the trigger manager when they finish.
		if (!isEventDialog)
			dialogTriggerManager.InitEndDialogTrigger();

		playerAction1 = PlayerAction.None;
		playerAction2 = PlayerAction.None;

		MenuEventManager.Instance.HideMenu("DialogMenu", false);
	}

	/// <summary>
	/// Skips the tutorial. In the Menu scene it sets the starting party and loads a level when the
	/// current file is one of the two tutorial dialogs; in the Game scene it may resume combat. It
	/// ends the dialog afterwards.
	/// </summary>
	public void EndTutorial()
	{
		TutorialManager.SkipTutorial();

		Scene currentScene = SceneManager.GetActiveScene();
		string sceneName = currentScene.name;

		switch (sceneName)
		{
			case "Menu":
				// Start of Game - Chloe
				if (curDialogFileName == chloeDialog.name)
				{
					CharacterDataManager.Instance.UnlockCommonRareEntitiesInPossession();

					PartyData pd = PartyDataManager.Instance.GetActivePartyData();						
					pd.party0[0] = "Chloe";
					pd.party0[1] = "Buddy";
					// The third slot stays EMPTYSLOT2 on this path, while the Sparky path puts
					// Sparky there.
					pd.party0[2] = "EMPTYSLOT2";

					PartyDataManager.Instance.SaveNewParty(pd);

					LoadLevel("LevelData/Chapter 0/C0L1");
				}
				// Sparky
				else if (curDialogFileName == sparkyDialog.name)
				{
					CharacterDataManager.Instance.UnlockCommonRareEntitiesInPossession();

					PartyData pd = PartyDataManager.Instance.GetActivePartyData();
					pd.party0[0] = "Chloe";
					pd.party0[1] = "Buddy";
					pd.party0[2] = "Sparky";

					PartyDataManager.Instance.SaveNewParty(pd);

					LoadLevel("LevelData/Chapter 0/C0L2");
				}
				break;

			case "Game":
				// End General Tutorial
				if (!PlayerController.Instance.isActiveAndReady)
					CombatManager.Instance.ResumeCombat();
				break;

		}

		EndDialog();
	}

	/// <summary>
	/// Plays the next line if TutorialManager still wants the tutorial shown; otherwise it skips
	/// the tutorial through EndTutorial.
	/// </summary>
	private void RelayTutorialManager()
	{
		if (TutorialManager.ShowTutorial())
		{
			curEventIndex++;
			PlaySequence();
		}
		else
		{
			EndTutorial();
		}
	}

	private void AdvanceTutorialManager()
	{
		// This helper and EndTutorialManager report their step to TutorialManager, then advance,
		// because their commands do not advance by themselves.
		TutorialManager.AdvanceTutorial();
		
		curEventIndex++;
		PlaySequence();
	}

	private void EndTutorialManager()
	{
		TutorialManager.CompleteTutorial();

		curEventIndex++;
		PlaySequence();
	}

	void DeleteAllLoadedDialogs()
	{
		// Destroy takes effect at the end of the frame; the list is replaced, not cleared.
		for (int i = 0; i < loadedDialogRenderers.Count; i++)
		{
			Destroy(loadedDialogRenderers[i]);
		}

		loadedDialogRenderers = new List<GameObject>();
	}

	void LoadTextFromFile(string _fileName)
	{
		// Define Target File and Path for Loading
		string filePath = rootPath + _fileName + "/" + languagePath + "/" + _fileName;
		// Path is StreamingAssets/DialogData/name/language/name; for example, Intro with German
		// selected resolves to DialogData/Intro/German/Intro.
		string finalPath = Path.Combine(Application.streamingAssetsPath, filePath);

		if (Application.platform == RuntimePlatform.Android)
		{
			WWW reader = new WWW(finalPath);
			while (!reader.isDone) { }
			data = reader.text;
		}
		else
		{
			// Other platforms read the file directly, and a missing file throws here before the
			// log line runs.
			data = File.ReadAllText(finalPath);
		}

		Debug.Log(string.Format("Loading {0}. Result: {1}", finalPath, File.Exists(finalPath)));
	}

	/// <summary>
	/// Maps the GameManager.language int, compared against Language enum values, to a folder name;
	/// any other value falls back to English.
	/// </summary>
	string languagePath
	{
		get
		{
			string langPath = "English";

			switch (GameManager.language)
			{
				case (int)Language.English:		langPath = "English"; break;
				case (int)Language.Japanese:	langPath = "Japanese"; break;
				case (int)Language.German:		langPath = "German"; break;
				case (int)Language.Spanish:		langPath = "Spanish"; break;
				case (int)Language.Chinese:		langPath = "Chinese"; break;
				case (int)Language.Italian:		langPath = "Italian"; break;
				case (int)Language.French:		langPath = "French"; break;
				case (int)Language.Korean:		langPath = "Korean"; break;
				case (int)Language.Portuguese:	langPath = "Portuguese"; break;
				case (int)Language.Russian:		langPath = "Russian"; break;
				default:						langPath = "English"; break;
			}

			return langPath;
		}
	}

	/// <summary>
	/// Parses the &lt;styles&gt; block, one style per line as comma-separated key:value items, with
	/// style:alias first. With the tag at index 0 and a zero offset, the start is 9: the
	/// 8-character tag plus its newline. The length drops one more character, the newline before
	/// &lt;/styles&gt;.
	/// </summary>
	void LoadDialogStyles()
	{
		// Dialogue Styles
		int stylesStart = data.IndexOf("<styles>") + 9 + windowsOffset;
		int stylesEnd = data.IndexOf("</styles>");
		string[] stylesArr = data.Substring(stylesStart, stylesEnd - stylesStart - 1).Split('\n');

		foreach (string x in stylesArr)
		{
			Debug.Log(x);
		}

		// Rebuilt for each dialog so a previous script's styles never carry over; Add throws if
		// two lines share an alias.
		dialogStyles = new Dictionary<string, DialogStyle>();

		for (int x = 0; x < stylesArr.Length; x++)
		{
			// For example, style:Narrator,speaker:Guide,textSize:24,orientation:Left; gives alias
			// Narrator, and every item is then matched by the key it contains.
			string[] arr = stylesArr[x].Split(',');

			string styleAlias;
			styleAlias = arr[0].Substring(arr[0].IndexOf("style:") + 6);

			// Effects default to Normal; other fields keep their DialogStyle defaults when their
			// key is absent.
			DialogStyle ds = new DialogStyle();
			ds.textEffect = TextEffect.Normal;
			ds.bubbleEffect = BubbleEffect.Normal;

			for (int y = 0; y < arr.Length; y++)
			{
				// Parse style attributes

				if (arr[y].Contains("speaker:"))
				{
					// The value is the rest of the comma-separated item after the key, untrimmed.
					ds.speakerName = arr[y].Substring(arr[y].IndexOf("speaker:") + 8);
				}
				else if (arr[y].Contains("tagColor:"))
				{
					string tagColor = arr[y].Substring(arr[y].IndexOf("tagColor:") + 9);

					// Only the listed casings match; an unmatched colour leaves tagColor at its
					// default.
					switch (tagColor)
					{
						case "BLACK":	ds.tagColor = ColorType.None; break;
						case "Black":	ds.tagColor = ColorType.None; break;
						case "black":	ds.tagColor = ColorType.None; break;
						case "RED":		ds.tagColor = ColorType.Red; break;
						case "Red":		ds.tagColor = ColorType.Red; break;
						case "red":		ds.tagColor = ColorType.Red; break;
						case "GREEN":	ds.tagColor = ColorType.Green; break;
						case "Green":	ds.tagColor = ColorType.Green; break;
						case "green":	ds.tagColor = ColorType.Green; break;
						case "BLUE":	ds.tagColor = ColorType.Blue; break;
						case "Blue":	ds.tagColor = ColorType.Blue; break;
						case "blue":	ds.tagColor = ColorType.Blue; break;
						case "YELLOW":	ds.tagColor = ColorType.Yellow; break;
						case "Yellow":	ds.tagColor = ColorType.Yellow; break;
						case "yellow":	ds.tagColor = ColorType.Yellow; break;
						case "PURPLE":	ds.tagColor = ColorType.Purple; break;
						case "Purple":	ds.tagColor = ColorType.Purple; break;
						case "purple":	ds.tagColor = ColorType.Purple; break;
					}
				}
				else if (arr[y].Contains("portrait:"))
				{
					string port;
					port = arr[y].Substring(arr[y].IndexOf("portrait:") + 9);
					// Looks up the sprite by name in dialogPortraits.
					ds.portrait = dialogPortraits.GetSprite(port);
				}
				else if (arr[y].Contains("textColor:"))
				{
					string txtClr;
					txtClr = arr[y].Substring(arr[y].IndexOf("textColor:") + 10);

					// Unlike tag colours, unrecognised text colours fall back to black.
					switch (txtClr)
					{
						case "BLACK":	ds.textColor = Color.black; break;
						case "Black":	ds.textColor = Color.black; break;
						case "black":	ds.textColor = Color.black; break;
						case "RED":		ds.textColor = Color.red; break;
						case "Red":		ds.textColor = Color.red; break;
						case "red":		ds.textColor = Color.red; break;
						case "GREEN":	ds.textColor = Color.green; break;
						case "Green":	ds.textColor = Color.green; break;
						case "green":	ds.textColor = Color.green; break;
						case "BLUE":	ds.textColor = Color.blue; break;
						case "Blue":	ds.textColor = Color.blue; break;
						case "blue":	ds.textColor = Color.blue; break;
						default:		ds.textColor = Color.black; break;
					}
				}
				else if (arr[y].Contains("textSize:"))
				{
					string txtSz;
					txtSz = arr[y].Substring(arr[y].IndexOf("textSize:") + 9);
					// int.Parse throws on a non-numeric size.
					ds.textSize = int.Parse(txtSz);
				}
				else if (arr[y].Contains("textEffect:"))
				{
					string txtEf;
					txtEf = arr[y].Substring(arr[y].IndexOf("textEffect:") + 11);

					switch (txtEf)
					{
						case "Normal":	ds.textEffect = TextEffect.Normal; break;
						case "Wobbly":	ds.textEffect = TextEffect.Wobbly; break;
						default:		ds.textEffect = TextEffect.Normal; break;
					}
				}
				else if (arr[y].Contains("bubbleEffect:"))
				{
					string bubEf;
					bubEf = arr[y].Substring(arr[y].IndexOf("bubbleEffect:") + 13);

					switch (bubEf)
					{
						case "Normal":	ds.bubbleEffect = BubbleEffect.Normal; break;
						case "Wobbly":	ds.bubbleEffect = BubbleEffect.Wobbly; break;
						case "Chromatic": ds.bubbleEffect = BubbleEffect.Chromatic; break;
						default:		ds.bubbleEffect = BubbleEffect.Normal; break;
					}
				}
				else if (arr[y].Contains("orientation:"))
				{
					string orient;
					orient = arr[y].Substring(arr[y].IndexOf("orientation:") + 12);
					// The value is cut at ';', so this item must end with one; if IndexOf returns
					// -1, Substring throws.
					orient = orient.Substring(0, orient.IndexOf(';'));

					switch (orient)
					{
						case "Left":	ds.dialogOrientation = DialogOrientation.Left; break;
						case "LEFT":	ds.dialogOrientation = DialogOrientation.Left; break;
						case "left":	ds.dialogOrientation = DialogOrientation.Left; break;
						case "Right":	ds.dialogOrientation = DialogOrientation.Right; break;
						case "RIGHT":	ds.dialogOrientation = DialogOrientation.Right; break;
						case "right":	ds.dialogOrientation = DialogOrientation.Right; break;
						default:		ds.dialogOrientation = DialogOrientation.Left; break;
					}
				}
			}

			dialogStyles.Add(styleAlias, ds);
		}
	}

	/// <summary>
	/// Turns off all four layout roots, then turns on the chosen one; Hidden leaves all off.
	/// Threaded also sets interactionMode to Panel without refreshing the panels, and clears
	/// existing renderers.
	/// </summary>
	private void SetLayout(DialogLayout layout)
	{
		dialogLayout = layout;

		threaded.SetActive(false);
		top.SetActive(false);
		mid.SetActive(false);
		bottom.SetActive(false);

		if (dialogLayout == DialogLayout.Threaded)
		{
			threaded.SetActive(true);
			interactionMode = DialogInteractionMode.Panel;
		}
		else if (dialogLayout == DialogLayout.Top)
		{
			top.SetActive(true);
		}
		else if (dialogLayout == DialogLayout.Mid)
		{
			mid.SetActive(true);
		}
		else if (dialogLayout == DialogLayout.Bottom)
		{
			bottom.SetActive(true);
		}

		if (dialogLayout == DialogLayout.Threaded)
		{
			DeleteAllLoadedDialogs();
		}
	}

	/// <summary>
	/// Panel matches no branch, so all panels stay off. MaskSpot and MaskScreen pick the combat or
	/// regular mask panel by isCombatSpotlight, and MaskScreen also shows the clear panel.
	/// </summary>
	private void SetInteractionMode(DialogInteractionMode mode, bool isCombatSpotlight)
	{
		interactionMode = mode;

		optionsPanel.SetActive(false);
		clearInteractionPanel.SetActive(false);
		dimmedInteractionPanel.SetActive(false);
		maskPanel.SetActive(false);
		combatMaskPanel.SetActive(false);

		if (interactionMode == DialogInteractionMode.Free)
		{
			optionsPanel.SetActive(true);
		}
		else if (interactionMode == DialogInteractionMode.Clear)
		{
			clearInteractionPanel.SetActive(true);
		}
		else if (interactionMode == DialogInteractionMode.Dimmed)
		{
			dimmedInteractionPanel.SetActive(true);
		}
		else if (interactionMode == DialogInteractionMode.MaskSpot)
		{
			combatMaskPanel.SetActive(isCombatSpotlight);
			maskPanel.SetActive(!isCombatSpotlight);

			Debug.Log(string.Format("Spotlight Type: {0} Spot", isCombatSpotlight));
		}
		else if (interactionMode == DialogInteractionMode.MaskScreen)
		{
			combatMaskPanel.SetActive(isCombatSpotlight);
			maskPanel.SetActive(!isCombatSpotlight);

			Debug.Log(string.Format("Spotlight Type: {0} Screen", isCombatSpotlight));

			clearInteractionPanel.SetActive(true);
		}
	}

	/// <summary>
	/// Loads a named section. For Entry it finds === Entry ===, starts one character past it to
	/// skip the newline, and stops one character before the next === End === to drop that newline.
	/// The index resets so play begins at the section's first line.
	/// </summary>
	void GetSequence(string _header)
	{
		curEventIndex = 0;
		header = string.Format("=== {0} ===", _header);
		string totalSequence = data.Substring(data.IndexOf(header) + header.Length + 1 + windowsOffset);
		totalSequence = totalSequence.Substring(0, totalSequence.IndexOf("=== End ===") - 1 - windowsOffset);
		sequenceLines = totalSequence.Split('\n');
	}

	/// <summary>
	/// Checks markers in a fixed order, so the first marker found anywhere in the line decides how
	/// it is handled: !=, !~, &amp;=, -&gt;, ?~, a leading ?, :+ or :-, -:, then styled speech.
	/// Steps that need no input advance and recurse, so a run of them plays within one call; the
	/// others return and wait.
	/// </summary>
	void PlaySequence()
	{
		// Commands

		if (sequenceLines[curEventIndex].Contains("!="))
		{
			// The command name is everything before the first '(', so each command needs
			// parentheses even without an argument. A name matching no case does nothing and
			// returns without advancing.
			string _command = sequenceLines[curEventIndex].Substring(0, sequenceLines[curEventIndex].IndexOf('('));
			Debug.Log("Command " + _command);

			switch (_command)
			{
				case "!=Delay":
					// Both response buttons are hidden so nothing can be chosen during the wait.
					HideAllOptions();

					// The argument is the text between the first '(' and the last ')';
					// !=Delay(1.5) waits 1.5 s. Delay and fades do not advance here; their
					// coroutines advance when they finish.
					string _tS = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_tS = _tS.Substring(0, _tS.LastIndexOf(")"));

					if (delayRoutine != null) StopCoroutine(delayRoutine);
					delayRoutine = StartCoroutine(DelayRoutine(float.Parse(_tS)));
					break;

				case "!=FadeIn":
					HideAllOptions();

					string _fadeInS = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_fadeInS = _fadeInS.Substring(0, _fadeInS.LastIndexOf(")"));

					if (fadeInRoutine != null) StopCoroutine(fadeInRoutine);
					fadeInRoutine = StartCoroutine(FadeInRoutine(float.Parse(_fadeInS)));
					break;

				case "!=FadeOut":
					HideAllOptions();

					string _fadeOutS = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_fadeOutS = _fadeOutS.Substring(0, _fadeOutS.LastIndexOf(")"));

					if (fadeOutRoutine != null) StopCoroutine(fadeOutRoutine);
					fadeOutRoutine = StartCoroutine(FadeOutRoutine(float.Parse(_fadeOutS)));
					break;

				case "!=ScreenShake":
					CameraShakeManager.Instance.SmallCameraShake();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=ScreenFlash":
					string _flashColorS = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_flashColorS = _flashColorS.Substring(0, _flashColorS.LastIndexOf(")"));

					if (_flashColorS == "Red" || _flashColorS == "RED" || _flashColorS == "red")
					{
						ScreenFlashManager.Instance.FlashRed();
					}
					else
					{
						ScreenFlashManager.Instance.FlashWhite();
					}
					curEventIndex++;
					PlaySequence();
					break;

				case "!=PlaySound":
					string _soundKeyword = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_soundKeyword = _soundKeyword.Substring(0, _soundKeyword.LastIndexOf(")"));

					AudioManager.Instance.Play(_soundKeyword);
					curEventIndex++;
					PlaySequence();
					break;

				case "!=GiveSuper":
					string _giveSuperP = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_giveSuperP = _giveSuperP.Substring(0, _giveSuperP.LastIndexOf(")"));

					// The argument is an index into warPods, and that pod receives 100 energy.
					BattleTeamManager.Instance.warPods[int.Parse(_giveSuperP)].AddEnergy(100f);
					Debug.Log("Giving full energy to " + BattleTeamManager.Instance.warPods[int.Parse(_giveSuperP)].name);
					curEventIndex++;
					PlaySequence();
					break;

				case "!=PauseCombat":
					CombatManager.Instance.PauseCombat();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=ResumeCombat":
					CombatManager.Instance.ResumeCombat();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=SetLayout":
					string _layout = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_layout = _layout.Substring(0, _layout.LastIndexOf(")"));

					// Enum.Parse is case-sensitive and throws on an unknown name.
					SetLayout((DialogLayout)System.Enum.Parse(typeof(DialogLayout), _layout));
					curEventIndex++;
					PlaySequence();
					break;

				case "!=SetInteraction":
					string _iactionMode = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_iactionMode = _iactionMode.Substring(0, _iactionMode.LastIndexOf(")"));

					SetInteractionMode((DialogInteractionMode)System.Enum.Parse(typeof(DialogInteractionMode), _iactionMode), useCombatSpotlight);
					curEventIndex++;
					PlaySequence();
					break;

				case "!=ClearDialogs":
					DeleteAllLoadedDialogs();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=EnableSuperButtons":
					CharacterSuperManager.Instance.ToggleSuperBlock(false, this);
					curEventIndex++;
					PlaySequence();
					break;

				case "!=Spotlight":
					string _spotlightNameS = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_spotlightNameS = _spotlightNameS.Substring(0, _spotlightNameS.LastIndexOf(")"));

					// Takes a target name, then Screen or any other word for a spot mask, as in
					// !=Spotlight(ShopButton,Screen).
					string[] _spotlightSArr = _spotlightNameS.Split(',');

					SetupSpotlight(_spotlightSArr[0], _spotlightSArr[1], false);
					curEventIndex++;
					PlaySequence();
					break;

				case "!=DisableMaskTag":
					DisableMaskTag();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=CombatSpotlight":
					string _combatSpotlightNameS = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_combatSpotlightNameS = _combatSpotlightNameS.Substring(0, _combatSpotlightNameS.LastIndexOf(")"));

					string[] _combatSpotlightSArr = _combatSpotlightNameS.Split(',');

					SetupSpotlight(_combatSpotlightSArr[0], _combatSpotlightSArr[1], true);
					curEventIndex++;
					PlaySequence();
					break;

				case "!=ScrollShop":
					string _scrollS = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_scrollS = _scrollS.Substring(0, _scrollS.LastIndexOf(")"));

					ShopScroller.Instance.ScrollTo(float.Parse(_scrollS));

					curEventIndex++;
					PlaySequence();
					break;

				case "!=SetCombatTeamAssignability":
					string _set = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_set = _set.Substring(0, _set.LastIndexOf(")"));

					string[] _setArr = _set.Split(',');

					// Passes three integers in order to SetAssignability.
					AssignmentCard.Instance.SetAssignability(int.Parse(_setArr[0]), int.Parse(_setArr[1]), int.Parse(_setArr[2]));
					curEventIndex++;
					PlaySequence();
					break;

				case "!=SortCollectionByQuantity":
					HeroPanelManager.Instance.SortCollection(SortMode.QUANTITY);
					curEventIndex++;
					PlaySequence();
					break;

				case "!=UnlockCommonRareEntitiesInPossession":
					CharacterDataManager.Instance.UnlockCommonRareEntitiesInPossession();
					curEventIndex++;
					PlaySequence();
					break;

                case "!=RequestReview":
                    AppReviewer.RequestReview();
                    curEventIndex++;
                    PlaySequence();
                    break;

				case "!=UnlockScrollers":
					OnDialogMenuEvent(DialogMenuEvent.Hide);
					curEventIndex++;
					PlaySequence();
					break;

				case "!=LockScrollers":
					OnDialogMenuEvent(DialogMenuEvent.Show);
					curEventIndex++;
					PlaySequence();
					break;

				case "!=InitStarterPack":
					StarterPackManager.Instance.InitializeStarterPack();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=ShowLeftHeroAssignTutorial":
					HeroPanelManager.Instance.EnableLeftHeroAssignTutorial();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=ShowRightHeroAssignTutorial":
					HeroPanelManager.Instance.EnableRightHeroAssignTutorial();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=DisableHeroAssignTutorial":
					HeroPanelManager.Instance.DisableHeroAssignTutorial();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=PreloadEventOutro":
					KTPlayManager.Instance.PreloadInterstitial("299");
					curEventIndex++;
					PlaySequence();
					break;
					
				case "!=ShowEventOutro":
					KTPlayManager.Instance.ShowInterstitial("299");
					curEventIndex++;
					PlaySequence();
					break;

				case "!=EnableTutorialSkip":
					isTutorial = true;
					curEventIndex++;	// ONLY USE IF ENABLING IN THE MIDDLE OF SEQUENCE
					PlaySequence();
					break;

				case "!=DisableTutorialSkip":
					isTutorial = false;
					curEventIndex++;
					PlaySequence();
					break;

				case "!=LoadLevel":
					string _levelPathS = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf('(') + 1);
					_levelPathS = _levelPathS.Substring(0, _levelPathS.LastIndexOf(")"));

					Debug.Log("Loading Level from : " + _levelPathS);
					// Loads the LevelData asset from Resources and passes it to GameManager before
					// the transition to the Game scene; the sequence keeps advancing during the
					// transition.
					LevelData _levelData = Resources.Load<LevelData>(_levelPathS);
					Debug.Log("Using Level Data : " + _levelData.name);
					GameManager.Instance.SetLevelData(_levelData);

					TransitionManager.Instance.TransitionOut("Game");
					curEventIndex++;
					PlaySequence();
					break;

				// These three advance inside their helpers, so their cases do not advance here.
				case "!=RelayTutorialManager":
					RelayTutorialManager();
					break;

				case "!=AdvanceTutorialManager":
					AdvanceTutorialManager();
					break;

				case "!=EndTutorialManager":
					EndTutorialManager();
					break;

				case "!=PauseVictory":
					EndGameManager.Instance.PauseVictory();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=ResumeVictory":
					EndGameManager.Instance.ResumeVictory();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=ForceShowMainMenu":
					ForceShowMainMenu();
					curEventIndex++;
					PlaySequence();
					break;

				case "!=DestroyAllEnemies":
					SpawnManager.Instance.DestroyAllEnemies();
					curEventIndex++;
					PlaySequence();
					break;

			}
			// Each command returns here; cases that advanced have already played the lines after
			// it.
			return;
		}

		if (sequenceLines[curEventIndex].Contains("!~"))
		{
			string _command = sequenceLines[curEventIndex];
			// The terminator name ends at ';', as in !~End;. An unknown one is only logged, and
			// play stops on that line.
			_command = _command.Substring(0, _command.IndexOf(';'));

			switch (_command)
			{
				case "!~End":			EndDialog();						break;
				case "!~end":			EndDialog();						break;

				case "!~CancelDialog":	CancelDialog();						break;
				case "!~cancelDialog":	CancelDialog();						break;

				default:				Debug.Log("Cannot read " + sequenceLines[curEventIndex]);	break;

			}
			return;
		}

		// Two Options

		if (sequenceLines[curEventIndex].Contains("&="))
		{
			// Format &=First&&Second;, so &=Yes&&No; labels the buttons Yes and No. FirstResponse
			// plays the next line and SecondResponse the one after it, so those two lines hold
			// each choice's outcome.
			string resp1 = sequenceLines[curEventIndex];
			resp1 = resp1.Substring(resp1.IndexOf("&=") + 2);
			resp1 = resp1.Substring(0, resp1.IndexOf("&&"));

			string resp2 = sequenceLines[curEventIndex];
			resp2 = resp2.Substring(resp2.IndexOf("&&") + 2);
			resp2 = resp2.Substring(0, resp2.IndexOf(';'));

			firstResponseLabel.text = resp1;
			secondResponseLabel.text = resp2;

			ShowTwoOptions();
			return;
		}

		// Single Option

		if (sequenceLines[curEventIndex].Contains("->"))
		{
			// Format ->Section;. It switches to that section and plays it from its first line
			// right away, so later lines of the current section are not reached.
			string op1 = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf("->") + 2);
			op1 = op1.Substring(0, op1.IndexOf(';'));

			ShowOneOption();
			GetSequence(op1);
			PlaySequence();
			return;
		}

		// Player Actions
		if (sequenceLines[curEventIndex].Contains("?~"))
		{
			// Format ?~Action; or ?~First&&Second;, with names parsed as PlayerAction. Waiting
			// works by subscribing CheckPlayerAction, which advances one or two lines like the
			// choice buttons.
			string _action = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf("?~") + 2);

			if (!_action.Contains("&&"))
			{
				_action = _action.Substring(0, _action.IndexOf(';'));
				playerAction1 = (PlayerAction)System.Enum.Parse(typeof(PlayerAction), _action);
				playerAction2 = PlayerAction.None;
			}
			else
			{
				string _action1 = _action.Substring(0, _action.IndexOf("&&"));
				string _action2 = _action.Substring(_action.IndexOf("&&") + 2);
				_action2 = _action2.Substring(0, _action2.IndexOf(';'));

				playerAction1 = (PlayerAction)System.Enum.Parse(typeof(PlayerAction), _action1);
				playerAction2 = (PlayerAction)System.Enum.Parse(typeof(PlayerAction), _action2);
			}

			PlayerActionTracker.OnPlayerAction += CheckPlayerAction;
			return;
		}

		// Conditionals
		if (sequenceLines[curEventIndex].Substring(0, 1).Contains("?"))
		{
			bool _condState = false;
			string _conOp = sequenceLines[curEventIndex].Substring(1, 1);

			string _conType = sequenceLines[curEventIndex];
			_conType = _conType.Substring(_conType.IndexOf(_conOp) + 1);
			_conType = _conType.Substring(0, _conType.IndexOf('('));

			string _conValue = sequenceLines[curEventIndex];
			_conValue = _conValue.Substring(_conValue.IndexOf("(") + 1);
			_conValue = _conValue.Substring(0, _conValue.IndexOf(")"));

			int conditional = 0;

			switch (_conType)
			{
				case "Coin":	conditional = PlayerDataManager.Instance.GetPlayerGold(); break;
				case "Crystal":	conditional = PlayerDataManager.Instance.GetPlayerCrystal(); break;
				// Boolean checks are resolved below and ignore the operator. The default case
				// parses the type as a Loot name and throws if it is not one.
				case "Hero":	break;

				case "IsReviewable": break;
				case "IsMissionCompleted": break;
				case "IsMissionActive": break;

				case "IsTriggerCompleted": break;

				default:		conditional = LootDataManager.Instance.GetLootQuantity((Loot)System.Enum.Parse(typeof(Loot), _conType)); break;
			}

			if (_conType == "Hero")
			{
				_condState = CharacterDataManager.Instance.IsUnlocked(_conValue);
			}
            else if (_conType == "IsReviewable")
            {
                _condState = AppReviewer.isReviewable;
            }
            else if(_conType == "IsMissionCompleted")
            {
                _condState = MissionManager.Instance.isMissionCompleted(int.Parse(_conValue));
            }
            else if(_conType == "IsMissionActive")
            {
                _condState = MissionManager.Instance.isMissionActive(int.Parse(_conValue));
            }
			else if (_conType == "IsTriggerCompleted")
			{
				_condState = PlayerDataManager.Instance.GetMainTriggerProgress(int.Parse(_conValue));
			}
			else
			{
				switch (_conOp)
				{
					case ">":
						if (conditional >= int.Parse(_conValue))
						{
							_condState = true;
						}
						break;

					case "<":
						if (conditional <= int.Parse(_conValue))
						{
							_condState = true;
						}
						break;

					case "=":
						if (conditional == int.Parse(_conValue))
						{
							_condState = true;
						}
						break;

					default:
						_condState = false;
						break;
				}
			}

			// If true play next line
			if (_condState == true)
			{
				curEventIndex++;
				PlaySequence();
			}
			// If false skip to the line after next
			else if (_condState == false)
			{
				curEventIndex += 2;
				PlaySequence();
			}

			return;
		}

		// Notification tag

		if (sequenceLines[curEventIndex].Contains(":+") || sequenceLines[curEventIndex].Contains(":-"))
		{
			// Parsing Data
			string _operation = sequenceLines[curEventIndex].Substring(1, 1);
			// The line must start with ':'. With :+Coin(50), 50 gold is added and the coin icon
			// and localized name are shown; subtraction passes -n to the same save calls, while
			// the renderer gets n with _opState false.
			Operation _op = Operation.Addition;
			bool _opState = false;

			switch (_operation)
			{
				case "+": _op = Operation.Addition; _opState = true; break;
				case "-": _op = Operation.Subtract; _opState = false; break;
			}

			string _type = sequenceLines[curEventIndex];
			_type = _type.Substring(_type.IndexOf(_operation) + 1);
			_type = _type.Substring(0, _type.IndexOf('('));

			string _notifValue = sequenceLines[curEventIndex];
			_notifValue = _notifValue.Substring(_notifValue.IndexOf("(") + 1);
			_notifValue = _notifValue.Substring(0, _notifValue.IndexOf(")"));

			// Setup Notification Renderer
			string name = "";
			Sprite icon = null;

			switch(_type)
			{
				case "Coin": 
					if(_op == Operation.Addition) 
						PlayerDataManager.Instance.SavePlayerGold(int.Parse(_notifValue), false);
					else 
						PlayerDataManager.Instance.SavePlayerGold(-int.Parse(_notifValue), false);
					icon = dialogAtlas.GetSprite("HexCoin"); 
					name = UIDB.Instance.GetRow(UIDB.rowIds.HexCoins).GetStringDataByIndex(GameManager.language);
					break;

				case "Crystal": 
					if(_op == Operation.Addition) 
						PlayerDataManager.Instance.SavePlayerCrystal(int.Parse(_notifValue), false);
					else 
						PlayerDataManager.Instance.SavePlayerCrystal(-int.Parse(_notifValue), false);
					icon = dialogAtlas.GetSprite("HexCrystal"); 
					name = UIDB.Instance.GetRow(UIDB.rowIds.HexCrystals).GetStringDataByIndex(GameManager.language);
					break;

				default:
					Loot l = (Loot)System.Enum.Parse(typeof(Loot), _type);
					if(_op == Operation.Addition) 
						LootDataManager.Instance.SaveNewLootData(l, int.Parse(_notifValue));
					else 
						LootDataManager.Instance.SaveNewLootData(l, -int.Parse(_notifValue));
					icon = LootDataUtility.Instance.GetIcon(l); 
					name = LootDataUtility.Instance.GetLootDisplayName(l);
					break;
			}
				
			// Non-threaded layouts destroy earlier renderers before this notice is added.
			GameObject noticeRendererGO = Instantiate(noticeRendererPrefab, tempDialogParent);
			LayoutDialogInstance(noticeRendererGO);
			noticeRendererGO.GetComponent<NoticeRenderer>().Render(_opState, icon, int.Parse(_notifValue), name);

			ShowOneOption();	// Keep next button enabled
			return;
		}

		// Statement tag

		if (sequenceLines[curEventIndex].Contains("-:"))
		{
			// Statement text is everything after the first ':'. A line starting with -- continues
			// at once; otherwise play waits for the next button.
			string statementStr = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf(":") + 1);

			GameObject statementRendererGO = Instantiate(statementRendererPrefab, tempDialogParent);
			LayoutDialogInstance(statementRendererGO);
			statementRendererGO.GetComponent<StatementRenderer>().Render(statementStr);

			if (sequenceLines[curEventIndex].Substring(0, 2) == "--")
			{
				curEventIndex++;
				PlaySequence();
			}
			else
				ShowOneOption();

			return;
		}

		// Dialog Style

		string styleAlias = string.Empty;

		// A speech line has one prefix character, or two for --, then the alias up to ':'.
		// -Narrator:Hello uses style Narrator with text Hello, and --Narrator:Hello moves on
		// without waiting. An alias missing from dialogStyles throws KeyNotFoundException.
		if (sequenceLines[curEventIndex].Substring(0, 2) == "--")
		{
			styleAlias = sequenceLines[curEventIndex].Substring(2);
			styleAlias = styleAlias.Substring(0, styleAlias.IndexOf(":"));
		}
		else
		{
			styleAlias = sequenceLines[curEventIndex].Substring(1);
			styleAlias = styleAlias.Substring(0, styleAlias.IndexOf(":"));
		}

		string text = sequenceLines[curEventIndex].Substring(sequenceLines[curEventIndex].IndexOf(":") + 1);

		GameObject dialogRendererGO = Instantiate(dialogRendererPrefab, tempDialogParent);
		LayoutDialogInstance(dialogRendererGO);
		dialogRendererGO.GetComponent<DialogRenderer>().Render(text, dialogStyles[styleAlias], isTutorial);

		if (sequenceLines[curEventIndex].Substring(0, 2) == "--")
		{
			curEventIndex++;
			PlaySequence();
		}
		else
			ShowOneOption();
	}


	/// <summary>
	/// Takes the first active object tagged SpotlightTarget with the given name and sizes the mask
	/// to its rect, enlarged. A 100 by 40 target gives a 120 by 48 regular mask or a 150 by 60
	/// combat mask.
	/// </summary>
	void SetupSpotlight(string spotlightObjectName, string interactionType, bool isCombatSpotlight)
	{
		GameObject[] targets = GameObject.FindGameObjectsWithTag("SpotlightTarget");

		GameObject spotlightTarget = null;

		// Find the right target
		for (int x = 0; x < targets.Length; x++)
		{
			if (targets[x].name == spotlightObjectName)
			{
				spotlightTarget = targets[x];
				break;
			}
		}

		// Stored before the mode change so that this and later SetInteractionMode calls pick the
		// matching mask.
		useCombatSpotlight = isCombatSpotlight;

		if (interactionType == "Screen")
			SetInteractionMode(DialogInteractionMode.MaskScreen, useCombatSpotlight);
		else
			SetInteractionMode(DialogInteractionMode.MaskSpot, useCombatSpotlight);

		if (spotlightTarget != null)
		{
			float sizeMult = 1f;

			if (isCombatSpotlight)
			{
				sizeMult = 1.5f;
			}
			else
			{
				sizeMult = 1.2f;
			}

			if (isCombatSpotlight)
			{
				combatSpotlightMask.position = spotlightTarget.transform.position;
				combatSpotlightMask.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, spotlightTarget.GetComponent<RectTransform>().rect.width * sizeMult);
				combatSpotlightMask.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, spotlightTarget.GetComponent<RectTransform>().rect.height * sizeMult);
			}
			else
			{
				spotlightMask.position = spotlightTarget.transform.position;
				spotlightMask.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, spotlightTarget.GetComponent<RectTransform>().rect.width * sizeMult);
				spotlightMask.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, spotlightTarget.GetComponent<RectTransform>().rect.height * sizeMult);
			}

			if (!isCombatSpotlight) EnableMaskTag();
		}
		else
		{
			// With no matching target, the mask mode is still applied, but the mask keeps its
			// previous position and size.
			Debug.LogError(string.Format("{0} does not exist", spotlightObjectName));
		}
	}

	private void EnableMaskTag()
	{
		maskTag.SetActive(true);
	}

	private void DisableMaskTag()
	{
		maskTag.SetActive(false);
	}

	/// <summary>
	/// Handles the tracker event while a ?~ line waits. The first action is checked first, so
	/// identical names advance only one line. Non-matching actions are ignored, and the handler
	/// stays subscribed.
	/// </summary>
	private void CheckPlayerAction(PlayerAction act, params string[] param)
	{
		if (playerAction1 == act)
		{
			playerAction1 = PlayerAction.None;
			playerAction2 = PlayerAction.None;
			PlayerActionTracker.OnPlayerAction -= CheckPlayerAction;
			curEventIndex++;
			PlaySequence();
		}
		else if (playerAction2 == act)
		{
			playerAction1 = PlayerAction.None;
			playerAction2 = PlayerAction.None;
			PlayerActionTracker.OnPlayerAction -= CheckPlayerAction;
			curEventIndex += 2;
			PlaySequence();
		}
	}

	void LayoutDialogInstance(GameObject dialogInstance)
	{
		// Threaded keeps earlier renderers so lines stack. Other layouts destroy them before
		// adding the new one, and Hidden leaves the instance under tempDialogParent.
		if (dialogLayout == DialogLayout.Threaded)
		{
			dialogInstance.transform.SetParent(threadedDialogGroup);
		}
		else if (dialogLayout == DialogLayout.Top)
		{
			dialogInstance.transform.SetParent(topDialogGroup);
			dialogInstance.transform.position = topDialogGroup.position;
		}
		else if (dialogLayout == DialogLayout.Mid)
		{
			dialogInstance.transform.SetParent(midDialogGroup);
			dialogInstance.transform.position = midDialogGroup.position;
		}
		else if (dialogLayout == DialogLayout.Bottom)
		{
			dialogInstance.transform.SetParent(bottomDialogGroup);
			dialogInstance.transform.position = bottomDialogGroup.position;
		}

		if (dialogLayout != DialogLayout.Threaded)
		{
			DeleteAllLoadedDialogs();
		}

		loadedDialogRenderers.Add(dialogInstance);
	}

	IEnumerator DelayRoutine(float seconds)
	{
		// The flag clears before the next line plays, so that line's own input is not blocked.
		isDelaying = true;
		yield return new WaitForSeconds(seconds);
		isDelaying = false;
		curEventIndex++;
		PlaySequence();
	}

	/// <summary>
	/// Each frame lerps from the current colour toward clear black with t = elapsed / seconds, then
	/// sets the colour exactly, plays the next line and stops itself. A zero duration gives an
	/// infinite t, clamped to 1, so it finishes on the first frame.
	/// </summary>
	IEnumerator FadeInRoutine(float seconds)
	{
		float time = 0f;
		Color targetColor = Color.black;
		targetColor.a = 0f;

		while (true)
		{
			time += Time.deltaTime;

			fadeImage.color = Color.Lerp(fadeImage.color, targetColor, Mathf.Clamp01(time / seconds));

			if ((time / seconds) >= 1f)
			{
				fadeImage.color = targetColor;
				curEventIndex++;
				PlaySequence();
				if (fadeInRoutine != null) StopCoroutine(fadeInRoutine);
			}

			yield return null;
		}
	}

	/// <summary>
	/// Works like FadeInRoutine but fades toward opaque black.
	/// </summary>
	IEnumerator FadeOutRoutine(float seconds)
	{
		float time = 0f;
		Color targetColor = Color.black;
		targetColor.a = 1f;

		while (true)
		{
			time += Time.deltaTime;

			fadeImage.color = Color.Lerp(fadeImage.color, targetColor, Mathf.Clamp01(time / seconds));

			if ((time / seconds) >= 1f)
			{
				fadeImage.color = targetColor;
				curEventIndex++;
				PlaySequence();
				if (fadeOutRoutine != null) StopCoroutine(fadeOutRoutine);
			}

			yield return null;
		}
	}

	void HideAllOptions()
	{
		doubleOption.SetActive(false);
		singleOption.SetActive(false);
	}

	/// <summary>
	/// Reapplies the current mode to restore panels that commands hid; the single next button is
	/// shown only in the Threaded layout.
	/// </summary>
	void ShowOneOption()
	{
		SetInteractionMode(interactionMode, useCombatSpotlight);

		if (dialogLayout == DialogLayout.Threaded)
		{
			optionsPanel.SetActive(true);
			doubleOption.SetActive(false);
			singleOption.SetActive(true);
		}
	}

	/// <summary>
	/// Two choices need the Threaded layout with Panel mode; switching to it clears renderers from
	/// other layouts.
	/// </summary>
	void ShowTwoOptions()
	{
		if (dialogLayout != DialogLayout.Threaded)
		{
			SetLayout(DialogLayout.Threaded);
			SetInteractionMode(DialogInteractionMode.Panel, useCombatSpotlight);
		}

		doubleOption.SetActive(true);
		singleOption.SetActive(false);
	}

	/// <summary>
	/// Advances only when something is displayed. If the latest renderer has a TextRenderer whose
	/// renderEnded is false, it raises OnPlayerAction and stays put, so another press is needed to
	/// move on.
	/// </summary>
	public void NextResponse()
	{
		if (isDelaying)
		{
			Debug.Log("Interaction denied due to delay sequence");
			return;
		}

		if (loadedDialogRenderers.Count > 0)
		{
			if (loadedDialogRenderers[loadedDialogRenderers.Count - 1].GetComponent<TextRenderer>())
			{
				if (!loadedDialogRenderers[loadedDialogRenderers.Count - 1].GetComponent<TextRenderer>().renderEnded)
				{
					if (OnPlayerAction != null) OnPlayerAction();

					return;
				}
			}

			curEventIndex++;
			PlaySequence();
		}
	}

	/// <summary>
	/// Chooses the first option by playing the next line.
	/// </summary>
	public void FirstResponse()
	{
		if (isDelaying)
		{
			Debug.Log("Interaction denied due to delay sequence");
			return;
		}

		if (OnPlayerAction != null) OnPlayerAction();

		curEventIndex++;
		PlaySequence();
	}

	public void SecondResponse()
	{
		if (isDelaying)
		{
			Debug.Log("Interaction denied due to delay sequence");
			return;
		}

		if (OnPlayerAction != null) OnPlayerAction();

		// Skips the first choice's line to play the second's.
		curEventIndex += 2;
		PlaySequence();
	}

	public void LoadLevel(string levelPath)
	{
		Debug.Log("Loading Level from : " + levelPath);
		// A wrong path makes Resources.Load return null, and reading its name then throws before
		// the transition.
		LevelData _levelData = Resources.Load<LevelData>(levelPath);
		Debug.Log("Using Level Data : " + _levelData.name);
		GameManager.Instance.SetLevelData(_levelData);

		TransitionManager.Instance.TransitionOut("Game");
	}

	/// <summary>
	/// Hides a fixed set of menus by name, then shows the main hub.
	/// </summary>
	private void ForceShowMainMenu()
	{
		MenuEventManager.Instance.HideMenu("MissionMenu", false);
		MenuEventManager.Instance.HideMenu("SettingsMenu", false);
		MenuEventManager.Instance.HideMenu("MailboxMenu", false);
		MenuEventManager.Instance.HideMenu("DailyTaskMenu", false);
		MenuEventManager.Instance.HideMenu("LevelSelectMenu", false);
		MenuEventManager.Instance.HideMenu("LevelSelectMenu", false);
		MenuEventManager.Instance.HideMenu("DailyRewardsMenu", false);
		MenuEventManager.Instance.HideMenu("RewardManager", false);

		MenuEventManager.Instance.ShowMenu("MainHubMenu");
	}
}
