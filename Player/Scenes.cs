/*
 * Builds each scene's objects, script components and field values from a text recipe when the
 * engine loads a scene by name. Build clears the per-scene object and prefab caches and creates
 * the AudioManager when none exists yet. It splits the Common fragment plus the scene's recipe
 * into tokens and creates every object and component first. Only then does it apply the
 * Comp.field=value tokens, so a value may name any object in the recipe. Fill then gives each
 * remaining null engine-typed field a placeholder through Value and Obj, which create missing
 * objects on demand, while Prefab assembles prefab objects from their own recipes. FindType and
 * FindComp also serve Program when it looks up components for typed commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene table: each scene's objects, script components and inspector values, built by name
/// (SceneManager.sceneBuilder). Scene tokens: <c>[-]parent/name[:Comp,Comp]</c> makes an object ("-" starts it
/// inactive, <c>parent/a|b</c> makes several children); <c>Comp.field=value</c> sets a field of the scene's first
/// Comp (value: number, text, object name, "@prefab", "a|b|c" for an array; empty leaves it unset).
/// Every other serialized field of an engine type is then filled with a blank object named after the field.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Recipe fragments shared by several scenes. Each begins with a space, and Common ends with
	/// one, so joining them keeps tokens apart. Rows, for instance, makes a Content object with a
	/// ScrollController whose prefab field gets the row prefab.
	/// </summary>
	const string Tut = " -Tutorial:Tutorial Tutorial/tutorialText", Talk = " -TalkWindow:TalkWindow TalkWindow/talkText|faceImg";
	const string Rows = " Content:ScrollController ScrollController.prefab=@row";
	const string Common = "MessageController:MessageController -messageWindow messageWindow/messageTitle|messageBody|typeImg"
		+ " MessageController.titleText=messageTitle MessageController.messageText=messageBody ";
	/// <summary>
	/// The empty SeasonText value still marks that field as handled, so Fill leaves it null instead
	/// of giving it a placeholder.
	/// </summary>
	const string Back = " Order:Order OrderBtn:OrderBtn Order.SeasonText= Order.nextScene=Main";

	/// <summary>
	/// Keyed by the name given to LoadScene. Field tokens may come anywhere in a recipe because
	/// Build applies them only after all objects exist. TournamentResult has an empty recipe, so it
	/// gets only the Common objects.
	/// </summary>
	static readonly Dictionary<string, string> table = new Dictionary<string, string> {
		{ "Main", "Manager:Manager ItemManager:ItemManager" + Tut + Talk
			+ " item1:Item item2:Item item3:Item item4:Item item5:Item item6:Item item7:Item item8:Item item9:Item"
			+ " Manager.itemPrefabs=item1|item2|item3|item4|item5|item6|item7|item8|item9"
			+ " Manager.ballPrefab=@ball Manager.batPrefab=@bat Manager.globePrefab=@globe Manager.stadiumPrefab=@stadium"
			+ " -infoWindow infoWindow/infoMain -loadingImg loadingImg/loadGirlImg"
			+ " -LevelUpWindow:LevelUpWindow LevelUpWindow/TypeTxt|TypeImg|LevelTxt|NeedRankTxt|NeedPointTxt|YesBtn"
			+ " -PolicyWindow:PolicyWindow -window window/SelectPlayerWindow:SelectPlayerWindow SelectPlayerWindow.prefab=@playerRow"
			+ " window/DrinkText|StadiumPointText|numText|needPointText -managerMessage -eduBtn -careerBtn -orderBtn -itemBtn"
			+ " -managerBtn -retireBtn -entryBtn -practiceBtn -drinkBtn -scoutBtn -backHomeBtn -backMenuBtn -drinkLvl1Btn"
			+ " -drinkLvl2Btn -drinkLvl3Btn -drinkLvl4Btn" },
		{ "Order", Back + " OrderChange:OrderChange" + Rows + " ScrollController.mode=1" },
		{ "GameOrder", "Order:Order GameOrder:GameOrder GameOrderBtn:GameOrderBtn -tutorialWindow:Tutorial tutorialWindow/tutorialText"
			+ " -LoadingPnl LoadingPnl/loadingTitleTxt|loadingTxt|loadingBar -ComfirmWindow GameOrderBtn.ConfirmWindow=ComfirmWindow"
			+ " Order.gameOrderMode=1 Content:ScrollController ScrollController.prefab=@row3 ScrollController.mode=3" },
		{ "Enemy", Back + Rows + " Order.enemyDataFlg=true ScrollController.mode=4" },
		{ "Ready", "Order:Order OrderBtn:OrderBtn Ready:Ready" + Tut + Rows + " Order.gameOrderMode=2 Order.nextScene=GameOrder"
			+ " ScrollController.mode=2" },
		{ "Retire", Back + " Retire:Retire -errorWindow errorWindow/errorText" + Rows + " ScrollController.mode=7" },
		{ "Education", Back + " Education:Education" + Tut + Rows + " ScrollController.mode=0" },
		{ "Individual", "Individual:Individual TeamBtn:TeamBtn -sortWindow sortWindow/SortTxt1|SortTxt2|SortTxt3|SortTxt4"
			+ "|SortTxt5|SortTxt6|SortTxt7|SortTxt8|SortTxt9" + Rows + " ScrollController.mode=5" },
		{ "Scout", "Content:Scout ScoutBtn:ScoutBtn" + Tut + Talk + " -ConfirmWindow ConfirmWindow/confirmText|yesBtn|exeBtn"
			+ " Scout.prefab=@scoutSlot" },
		{ "Setting", "Setting:Setting -loading loading/loadGirlImg -helpWindow -howtoWindow"
			+ " howtoWindow/howtoTitleText|backBtnText|howtoMenu|howtoText|status1|status2|status3|status4|status5"
			+ " -howtoWindow/nextBtn nextBtn/nextBtnText -hintWindow hintWindow/hintTitleText|hintText|hintbackBtnText|hintMenu"
			+ " -inputWindow inputWindow/userIDText|passText -inputWindow/errorText -receiveBonusWindow"
			+ " receiveBonusWindow/bonusText|nameText|onlytgl -soundWindow soundWindow/bgmSldr|seSldr -reviewWindow -abstentionWindow" },
		{ "ChangeName", "Content:ChangeName teamNameInp:CheckInputField teamIniInp:CheckInputField ChangeNameBtn:ChangeNameBtn"
			+ " ChangeName.prefab=@nameRow" },
		{ "History", "History:History TeamBtn:TeamBtn" },
		{ "LegendList", "Content:LegendList LegendBtn:LegendBtn -playerWindow playerWindow/playerContent"
			+ " LegendList.prefab=@legendRow LegendList.playerPrefab=@legendPlayer" },
		{ "TeamManager", "TeamManager:TeamManager -managerWindow managerWindow/girlAllImg|nameImg|ageTxt"
			+ "|personalityTxt|hobyTxt|skillTxt|fromTxt|wordTxt|appearTxt|abilityTxt|changeBtn -managerWindow/shopBtn" },
		{ "TeamItem", "TeamItem:TeamItem TeamItemBtn:TeamItemBtn" },
		{ "LeagueResult", "LeagueResult:LeagueResult -bonusTxt -loadingImg loadingImg/loadGirlImg" },
		{ "Shunting", "Viewport Viewport/Content:Shunting -loadingImg loadingImg/loadGirlImg"
			+ " Shunting.TeamPrefab=@TeamPrefab Shunting.LeaguePrefab=@LeaguePrefab" },
		{ "Game", "Game:Game GameBtn:GameBtn -playPanel" },
		{ "Versus", "Versus:Versus idInput:CheckInputField" },
		{ "TournamentResult", "" },
	};

	/// <summary>Prefabs: root components, then children <c>path:Comp,Comp</c>. "Image*" gets a sprite named after its object.</summary>
	static readonly Dictionary<string, string> prefabs = new Dictionary<string, string> {
		{ "row", "Button,Outline,ScrollBtn OrderTxt:Text NameTxt:Text PosBtn:Button,Outline,ScrollBtn PosBtn/PosTxt:Text ReadyBtn:Button" },
		{ "row3", "Button,Outline,ScrollBtn OrderTxt:Text NameTxt:Text PosBtn:Button,Outline,ScrollBtn PosBtn/PosTxt:Text" },
		{ "playerRow", "Button NameTxt:Text DrinkTgl:Toggle DrinkTgl/Background:Image ArousalImg:Image" },
		{ "nameRow", "Image InputPlayer:InputField,CheckInputField DispNamePnl:Image DispNameText:Text EditBtn:Button,ChangeNameBtn" },
		{ "scoutSlot", "Button,ScoutBtn Panel:Image Panel/NameTxt:Text Panel/HandTxt:Text Panel/BallPointTxt:Text"
			+ " Panel/BatPointTxt:Text Panel/GlobePointTxt:Text AppealTxt:Text" },
		{ "legendRow", "Image TitleText:Text SubText:Text RankImg:Image" },
		{ "legendPlayer", "Button,LegendBtn NameTxt:Text" },
		{ "TeamPrefab", "Image TeamRank:Text TeamName:Text Result:Image" },
		{ "LeaguePrefab", "Image Rank:Image" },
		{ "ball", "Image*" }, { "bat", "Image*" }, { "globe", "Image*" }, { "stadium", "Image*" },
		{ "GoogleAnalyticsV3", "GoogleAnalyticsV3" },
	};

	/// <summary>
	/// Scene objects keyed by leaf name only. A second token with the same leaf name reuses the
	/// first object, whatever parent it names.
	/// </summary>
	static Dictionary<string, GameObject> objs;
	/// <summary>
	/// Prefab roots keyed by recipe name. Build clears this too, so each scene builds its prefabs
	/// afresh.
	/// </summary>
	static Dictionary<string, GameObject> built;
	static GameObject canvas;

	/// <summary>Builds the scene's objects (the engine calls this inside LoadScene, before Awake).</summary>
	public static void Build(string scene) {
		string spec;
		if (!table.TryGetValue(scene, out spec)) { Debug.LogError("Scenes: no scene " + scene); return; }
		objs = new Dictionary<string, GameObject>();
		built = new Dictionary<string, GameObject>();
		var scripts = new List<Component>();
		// AudioManager calls DontDestroyOnLoad on itself, so it survives scene loads. It is
		// created only when no instance exists yet, and only a new one joins scripts to be filled.
		if (FindComp(typeof(AudioManager)) == null) scripts.Add(Add(new GameObject("AudioManager"), "AudioManager"));
		// This component is not added to scripts, so the table never sets its fields and Fill
		// never touches them.
		if (scene == "Main" && FindComp(typeof(AdfurikunMovieRewardUtility)) == null) Add(new GameObject("AdfurikunMovieRewardUtility"), "AdfurikunMovieRewardUtility");
		canvas = new GameObject("Canvas");
		var values = new List<string[]>();
		foreach (string token in (Common + spec).Split((char[])null, StringSplitOptions.RemoveEmptyEntries)) {
			int eq = token.IndexOf('=');
			// Field tokens are only collected here. Applying them waits until every object of the
			// recipe exists.
			if (eq > 0) { values.Add(new[] { token.Substring(0, eq), token.Substring(eq + 1) }); continue; }
			bool hidden = token[0] == '-';
			string[] pc = token.TrimStart('-').Split(':');
			int slash = pc[0].LastIndexOf('/');
			// For "howtoWindow/howtoTitleText|backBtnText", howtoWindow is looked up or made, and
			// both names become its children.
			GameObject parent = slash < 0 ? canvas : Obj(pc[0].Substring(0, slash));
			foreach (string name in pc[0].Substring(slash + 1).Split('|')) {
				GameObject go = Obj(name, parent);
				// Obj may return an object that already exists, and a "-" token hides that object
				// as well.
				if (hidden) go.SetActive(false);
				// A type name that cannot be found yields null, and that component is left out of
				// scripts.
				if (pc.Length > 1) foreach (string c in pc[1].Split(',')) { Component comp = Add(go, c); if (comp != null) scripts.Add(comp); }
			}
		}
		var done = new HashSet<string>();
		foreach (string[] v in values) {
			string[] tf = v[0].Split('.');
			// The key is recorded even for an empty value, so "Order.SeasonText=" keeps Fill from
			// giving that field a placeholder.
			done.Add(v[0]);
			// The first script whose type name matches wins. Scripts are in token order, after any
			// AudioManager made above.
			Component comp = scripts.FirstOrDefault(c => c.GetType().Name == tf[0]);
			FieldInfo f = comp == null ? null : Field(comp.GetType(), tf[1]);
			if (f == null) { Debug.LogError("Scenes: no field " + v[0]); continue; }
			if (v[1] != "") f.SetValue(comp, Value(f.FieldType, v[1]));
		}
		// Fill runs last, so it only reaches fields the table left unset.
		foreach (Component comp in scripts) Fill(comp, done);
	}

	/// <summary>Sets every unset serialized field of an engine type: a blank object named after the field.</summary>
	static void Fill(Component comp, HashSet<string> done) {
		// Walks from the concrete type through its bases, stopping at MonoBehaviour, so fields
		// declared on MonoBehaviour and its bases are skipped.
		for (Type t = comp.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				Type ft = f.FieldType;
				// Only inspector-visible fields (public or [SerializeField]) that are not readonly
				// qualify. The done key uses the name of the type that declares the field.
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsInitOnly || done.Contains(t.Name + "." + f.Name)) continue;
				if (ft.IsValueType || f.GetValue(comp) != null || !typeof(UnityEngine.Object).IsAssignableFrom(ft)) continue;
				// A GoogleAnalyticsV3 field gets its prefab, and a Sprite field gets a blank
				// sprite named after the field. A GameObject or engine component gets the object
				// named after the field, made if missing. A game script gets the first live
				// instance, which may be null.
				if (ft == typeof(GoogleAnalyticsV3)) f.SetValue(comp, Value(ft, "@GoogleAnalyticsV3"));
				else if (ft == typeof(Sprite)) f.SetValue(comp, new Sprite(f.Name));
				else if (ft == typeof(GameObject) || !IsScript(ft)) f.SetValue(comp, Value(ft, f.Name));
				else f.SetValue(comp, FindComp(ft));
			}
		}
	}

	static bool IsScript(Type t) {
		// Button subclasses count as engine types here, so they get a placeholder object rather
		// than a search for a live instance.
		return t.Assembly == typeof(Manager).Assembly && !typeof(UnityEngine.UI.Button).IsAssignableFrom(t);
	}

	/// <summary>A field value from its table text.</summary>
	static object Value(Type t, string v) {
		// Arrays and List<T> take "a|b|c", with each part converted by the element type. A List is
		// built from the filled array through its collection constructor.
		if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))) {
			Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
			string[] parts = v.Split('|');
			Array a = Array.CreateInstance(et, parts.Length);
			for (int i = 0; i < parts.Length; i++) a.SetValue(Value(et, parts[i]), i);
			return t.IsArray ? a : Activator.CreateInstance(t, a);
		}
		if (t == typeof(string)) return v;
		if (t.IsPrimitive) return Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
		// Any other value is an object reference: "@name" is a prefab, and a plain name is the
		// scene object, made if missing. Build skips empty values before they reach this line.
		GameObject go = v[0] == '@' ? Prefab(v.Substring(1)) : Obj(v);
		if (t == typeof(GameObject)) return go;
		if (typeof(Transform).IsAssignableFrom(t)) return go.transform;
		// The object's existing component of that type is preferred; otherwise one is added by the
		// type's full name.
		return GetComp(go, t) ?? Add(go, t.FullName);
	}

	/// <summary>The scene's object of that name, made (under the canvas) if missing.</summary>
	static GameObject Obj(string name, GameObject parent = null) {
		GameObject go;
		if (objs.TryGetValue(name, out go)) return go;
		// A slash path creates each missing ancestor in turn, but the object is stored under its
		// leaf name only.
		if (name.Contains("/")) { int s = name.LastIndexOf('/'); parent = Obj(name.Substring(0, s)); name = name.Substring(s + 1); }
		go = new GameObject(name);
		go.transform.SetParent((parent ?? canvas).transform, false);
		// Only objects made with no parent start inactive, such as placeholders from Fill or
		// Value. That applies when the name is "hand" or contains "window" or "loading" in any
		// case. Recipe tokens pass the canvas as parent, so this rule skips them.
		if (parent == null && (name == "hand" || name.IndexOf("window", StringComparison.OrdinalIgnoreCase) >= 0
			|| name.IndexOf("loading", StringComparison.OrdinalIgnoreCase) >= 0)) go.SetActive(false);
		objs[name] = go;
		return go;
	}

	/// <summary>A prefab asset (outside the scene) from its recipe, built once a scene.</summary>
	static GameObject Prefab(string name) {
		GameObject root;
		if (built.TryGetValue(name, out root)) return root;
		// The first token lists the root's components. Each later token is path:Comp and must
		// follow its parent's token, since the parent is looked up in parts by path.
		string[] tokens = prefabs[name].Split(' ');
		built[name] = root = Engine.Prefab(name);
		var parts = new Dictionary<string, GameObject> { { "", root } };
		foreach (string c in tokens[0].Split(',')) AddPart(root, c);
		foreach (string token in tokens.Skip(1)) {
			string[] pc = token.Split(':');
			int s = pc[0].LastIndexOf('/');
			GameObject go = Engine.Prefab(pc[0].Substring(s + 1));
			// For example, PosBtn/PosTxt is parented to parts["PosBtn"], which the token before it
			// created.
			go.transform.SetParent(parts[s < 0 ? "" : pc[0].Substring(0, s)].transform, false);
			parts[pc[0]] = go;
			foreach (string c in pc[1].Split(',')) AddPart(go, c);
		}
		// A party row's toggle counts its row (the row's name is its index, as SelectPlayerWindow names it).
		if (name == "playerRow") parts["DrinkTgl"].GetComponent<UnityEngine.UI.Toggle>().onValueChanged
			= t => t.transform.parent.parent.GetComponent<SelectPlayerWindow>().changeToggle(int.Parse(t.transform.parent.name));
		return root;
	}

	static void AddPart(GameObject go, string comp) {
		Component c = Add(go, comp.TrimEnd('*'));
		// A trailing * means the component is an Image, which gets a sprite named after its
		// object.
		if (comp.EndsWith("*")) ((UnityEngine.UI.Image)c).sprite = new Sprite(go.name);
	}

	/// <summary>Adds a component by type name (a button gets its Image first, a HyphenationJpn its Text).</summary>
	static Component Add(GameObject go, string typeName) {
		Type t = FindType(typeName);
		if (t == null) { Debug.LogError("Scenes: no component type " + typeName); return null; }
		// A Button type gets an Image added first unless the object already has one, and a
		// HyphenationJpn likewise gets a Text.
		if (typeof(UnityEngine.UI.Button).IsAssignableFrom(t) && GetComp(go, typeof(UnityEngine.UI.Image)) == null) go.AddComponent(typeof(UnityEngine.UI.Image));
		if (t == typeof(HyphenationJpn) && GetComp(go, typeof(UnityEngine.UI.Text)) == null) go.AddComponent(typeof(UnityEngine.UI.Text));
		return go.AddComponent(t);
	}

	/// <summary>
	/// Lookups are cached by name, including failed ones, which stay null.
	/// </summary>
	static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

	/// <summary>A component type by name: the scripts' global one first, then any namespace of the game and the stand-ins.</summary>
	public static Type FindType(string name) {
		Type t;
		if (types.TryGetValue(name, out t)) return t;
		var all = new[] { typeof(Manager).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes())
			.Where(x => typeof(Component).IsAssignableFrom(x) && (x.Name == name || x.FullName == name)).ToList();
		// For "Button", both the global Button and UnityEngine.UI.Button match by Name, but only
		// the global one has the FullName "Button", so it is chosen.
		return types[name] = all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault();
	}

	static FieldInfo Field(Type t, string name) {
		// Walks base types because GetField on a derived type does not return private fields
		// declared on a base class.
		for (; t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (f != null) return f;
		}
		return null;
	}

	/// <summary>
	/// The generic GetComponent&lt;T&gt; definition, closed over each requested type when GetComp
	/// calls it.
	/// </summary>
	static readonly MethodInfo getComponent = typeof(GameObject).GetMethods().First(m => m.Name == "GetComponent" && m.IsGenericMethodDefinition);

	/// <summary>go.GetComponent(t), through the generic form.</summary>
	public static Component GetComp(GameObject go, Type t) {
		return (Component)getComponent.MakeGenericMethod(t).Invoke(go, null);
	}

	/// <summary>The first live component of type t, on an active object if there is one.</summary>
	public static Component FindComp(Type t, string objectName = null) {
		if (t == null) return null;
		// ToList takes a snapshot of the object list before the search. With objectName given,
		// only objects of exactly that name are searched.
		var found = Engine.objects.ToList().Where(go => objectName == null || go.name == objectName)
			.Select(go => GetComp(go, t)).Where(c => c != null).ToList();
		// A match on an active object wins; otherwise the first inactive match is returned, and
		// with no match the result is null.
		return found.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? found.FirstOrDefault();
	}
}
