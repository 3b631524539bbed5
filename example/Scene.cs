// The game's scene, built in code as Unity would load it: the camera, the manager, the HUD, the six
// screens with every object their scripts hold or look up, and the prefabs that src/ loads. No art
// ships: sprites, clips and materials are blank placeholders named as the fields that hold them.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scene
{
	/// <summary>
	/// Makes an object with the listed components and parents it with worldPositionStays false, so
	/// a localPosition set afterwards is relative to the parent. Inside EngineLoop.Load, SetActive
	/// sends no OnEnable yet. Load refreshes every scene object once Build returns, so a script
	/// whose object is built inactive gets no OnEnable until something activates it.
	/// </summary>
	static GameObject Node(string name, GameObject parent, bool active = true, params Type[] components)
	{
		GameObject g = new GameObject(name, components);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Puts RectTransform first in the list. The GameObject constructor then makes a RectTransform
	/// its transform instead of a plain Transform, and skips that type when it adds the other
	/// components.
	/// </summary>
	static GameObject Ui(string name, GameObject parent, bool active = true, params Type[] components) =>
		Node(name, parent, active, new[] { typeof(RectTransform) }.Concat(components).ToArray());

	/// <summary>
	/// Host.Screen prints the text of every active, non-empty Text outside the HUD. A label built
	/// with the default empty text therefore stays off the printed screen until a script fills it.
	/// </summary>
	static GameObject Label(string name, GameObject parent, string text = "", bool active = true)
	{
		GameObject g = Ui(name, parent, active, typeof(Text));
		g.GetComponent<Text>().text = text;
		return g;
	}

	/// <summary>
	/// Host lists and taps a button only while its object is active and its Button is enabled and
	/// interactable. Buttons built inactive, or made not interactable below, stay out of the tap
	/// list until a script changes them.
	/// </summary>
	static GameObject Btn(string name, GameObject parent, UnityAction click, bool active = true)
	{
		GameObject g = Ui(name, parent, active, typeof(Image), typeof(Button));
		g.GetComponent<Button>().onClick.AddListener(click);
		return g;
	}

	/// <summary>
	/// The children are named star0 up to star{count-1}, each inactive and holding the text ★. With
	/// count 5 that is star0 to star4, and none is printed until one is activated.
	/// </summary>
	static GameObject Stars(string name, GameObject parent, int count)
	{
		GameObject g = Label(name, parent);
		for (int i = 0; i < count; i++) Label("star" + i, g, "★", false);
		return g;
	}

	/// <summary>
	/// EngineLoop.Physics pairs a non-trigger collider with a trigger when their centres are at
	/// most the sum of the two radii apart. With the customers' radius of 0.2, a customer meets one
	/// of these triggers once it is within 0.5 of its centre.
	/// </summary>
	static GameObject Trigger(string name, GameObject parent, Vector3 position, string tag = "Untagged")
	{
		GameObject g = Node(name, parent, true, typeof(SphereCollider));
		g.transform.localPosition = position;
		g.tag = tag;
		g.GetComponent<SphereCollider>().isTrigger = true;
		g.GetComponent<SphereCollider>().radius = 0.3f;
		return g;
	}

	public static void Build()
	{
		// The manager is the first root. GameObject.Find and EngineLoop.Scene walk the roots in
		// creation order, so they reach the manager and then the HUD before any screen.
		GameObject manager_object = Node("ManagerObject", null);
		ManagerScript manager = manager_object.AddComponent<ManagerScript>();
		OrderScript orders = manager_object.AddComponent<OrderScript>();
		manager_object.AddComponent<LanguageScript>();
		manager_object.AddComponent<AdControl>();
		// Both audio sources sit on the manager. Wire hands au_bgm to fields named au_bgm and au
		// to every other AudioSource field.
		AudioSource au = manager_object.AddComponent<AudioSource>();
		AudioSource au_bgm = manager_object.AddComponent<AudioSource>();

		GameObject camera = Node("Main Camera", null, true, typeof(Camera));
		// Camera.main looks for an active object with this tag.
		camera.tag = "MainCamera";

		// HUD
		GameObject canvas = Ui("Canvas", null);
		// Host.Screen prints these four labels on its first line and leaves them out of the object
		// list below it.
		Label("text_coin", canvas);
		Ui("icon_coin", canvas, true, typeof(Image));
		Label("text_fame", canvas);
		Label("text_day", canvas);
		Label("text_time", canvas);
		Label("DebugText", canvas, "", false);
		GameObject main_button = Ui("main_button", canvas);
		Btn("button_home", main_button, () => manager.ButtonHomePush());
		// The studio, adventurer and room buttons start not interactable. In the scene as built,
		// only button_home, button_order and button_setting can be tapped at first.
		Btn("button_studio", main_button, () => manager.ButtonStudioPush()).GetComponent<Button>().interactable = false;
		Btn("button_adventurer", main_button, () => manager.ButtonAdventurerPush()).GetComponent<Button>().interactable = false;
		GameObject button_order = Btn("button_order", main_button, () => manager.ButtonOrderPush());
		Label("order_attention", button_order, "!", false);
		Btn("button_room", main_button, () => manager.ButtonRoomPush()).GetComponent<Button>().interactable = false;
		Ui("button_select", main_button, true, typeof(Image));
		Btn("button_setting", canvas, () => manager.ButtonSettingPush());
		GameObject update_effect = Ui("update_effect", canvas);
		for (int i = 0; i < 5; i++) Ui("glitter" + i, update_effect, true, typeof(Image));

		// Only home is an active screen root; adventurer, studio, order, room and setting start
		// inactive. Several names repeat across screens, such as item_dialog, item_list_window,
		// playerobj and message. GameObject.Find skips inactive roots and returns the first active
		// match. Wire searches a script's own subtree first, so a script on a screen gets that
		// screen's object.
		BuildHome();
		BuildAdventurer();
		BuildStudio();
		GameObject order = Node("order", null, false, typeof(OrderDisableScript));
		Ui("order_list_content", Ui("OrderList", order));
		BuildRoom();
		GameObject setting = Ui("setting", null, false);
		Label("setting_se", setting);
		Btn("setting_se_button", setting, () => manager.setting_se_change());
		Label("setting_lang", setting);
		Btn("setting_lang_button", setting, () => manager.setting_lang_change());
		Btn("button_moreapps", setting, () => manager.MoreAppsClick());
		Btn("button_setting_close", setting, () => manager.ButtonHomePush());

		// Prefabs are built after the screens and leave the scene as they are registered. Their
		// children, such as the Order prefab's text_coin, are therefore never found by
		// GameObject.Find, Host or Wire in place of the HUD's objects. For the same reason, Wire
		// fills no fields of the CustomerScript or BillboardScript on these prefabs.
		BuildPrefabs();
		// Wire runs last because it looks objects up by name across the finished scene. It throws
		// if a GameObject field finds no object.
		Wire(camera.GetComponent<Camera>(), au, au_bgm);
	}

	static void BuildHome()
	{
		GameObject home = Node("home", null, true);
		HomeScript script = home.AddComponent<HomeScript>();
		script.customerinterval = 10f;
		GameObject counters = Node("Counters", home);
		// Counters are named with two digits (Counter00, Counter01 and so on) and stand at x = i,
		// z = 1. Each counter's CustomerHit trigger sits one unit in front of it. With home and
		// Counters at the origin, Counter03 at (3, 0, 1) has its trigger at (3, 0, 0).
		for (int i = 0; i < HomeScript.maxcounter; i++)
		{
			GameObject counter = Node("Counter" + i.ToString("00"), counters, true, typeof(MeshRenderer), typeof(CounterObjScript));
			counter.transform.localPosition = new Vector3(i, 0f, 1f);
			Node("Select", counter, false, typeof(MeshRenderer));
			Node("Item", counter);
			Trigger("CustomerHit", counter, new Vector3(0f, 0f, -1f), "CustomerHit");
		}
		GameObject home_floor = Node("home_floor", home);
		GameObject customer_p = Node("customer_p", home);
		// Each extension level gets one floor and one customer path, and only level 0 starts
		// active. A path runs from customer_start at x = -2, through customer_point0 at -1 and
		// customer_point1 at max - 0.5, to customer_end at max + 0.5. For a level with
		// max_counter_num 4, those last two sit at 3.5 and 4.5, past counters 0 to 3.
		for (int lv = 0; lv < 3; lv++)
		{
			string floor = HomeScript.extension_data[lv].floor_obj_name;
			int max = HomeScript.extension_data[lv].max_counter_num;
			Node(floor + "_floor", home_floor, lv == 0);
			GameObject way = Node(floor, customer_p, lv == 0);
			Node("customer_start", way).transform.localPosition = new Vector3(-2f, 0f, 0f);
			GameObject route = Node("customer_route", way);
			Trigger("customer_point0", route, new Vector3(-1f, 0f, 0f), "customer_point");
			Trigger("customer_point1", route, new Vector3(max - 0.5f, 0f, 0f), "customer_point");
			Trigger("customer_end", way, new Vector3(max + 0.5f, 0f, 0f));
		}
		Node("customer_group", home);
		GameObject tutorial_touch = Node("tutorial_touch", home, true, typeof(TutorialTouchScript));
		Node("arrow", tutorial_touch);
		Node("circle", tutorial_touch);
		Node("extension_particle", home, false);

		GameObject item_list_window = Ui("item_list_window", home, false);
		Ui("item_list_content", Ui("item_list", item_list_window));
		Btn("button_itemlist_close", item_list_window, () => script.ButtonItemlistClosePush());
		GameObject item_dialog = Ui("item_dialog", home, false);
		Label("item_name", item_dialog);
		Ui("item_icon", item_dialog, true, typeof(Image));
		Label("item_price", item_dialog);
		Stars("item_popularity", item_dialog, 5);
		Btn("button_itemset", item_dialog, () => script.ItemSet());
		Btn("button_itemdialog_close", item_dialog, () => script.ButtonItemDialogClosePush());
		GameObject returnsleep = Ui("item_returnsleep_list_window", home, false);
		Label("item_returnsleep_list_window_comment", returnsleep);
		Ui("item", returnsleep);
		Btn("button_item_ok", returnsleep, () => script.ButtonItemOkPush());
		Label("message", Ui("order_message", home, false));
		Label("message", Ui("message_mimi_induce", home));
		GameObject extension_dialog = Ui("extension_dialog", home, false);
		Label("extension_message", extension_dialog);
		Label("extension_price", extension_dialog);
		Btn("button_extension_ok", extension_dialog, () => script.ButtonExtensionOKPush());
		Btn("button_extension_close", extension_dialog, () => script.ButtonExtensionDialogClosePush());
		Btn("button_counter", home, () => script.ButtonCounterPush(), false);
		Btn("button_extension", home, () => script.ButtonExtensionPush(), false);
		// The field is assigned here, before Wire, because Wire fills only empty object fields.
		// Wire therefore leaves it as it is.
		script.customer = customer_p;
	}

	static void BuildAdventurer()
	{
		GameObject adventurer = Node("adventurer", null, false);
		AdventurerScript script = adventurer.AddComponent<AdventurerScript>();
		GameObject member = Node("AdventurerMember", adventurer);
		GameObject area_member = Node("AreaAdventurerMember", adventurer);
		GameObject parameters = Ui("AreaAdventurerParameter", adventurer);
		// Each adventurer gets two inactive objects of the same name. One sits under
		// AdventurerMember with a Button that calls SelectAdventurer with itself. The other sits
		// under AreaAdventurerMember with an Animator and an AreaAdventurerObjScript. shop is
		// declared inside the loop body, so each listener keeps its own object, and Host.Tappables
		// adds parent names to tell the two names apart.
		for (int i = 0; i < AdventurerScript.maxadventurer; i++)
		{
			GameObject shop = Node("Adventurerobj" + i, member, false, typeof(Button));
			shop.GetComponent<Button>().onClick.AddListener(() => script.SelectAdventurer(shop));
			GameObject field = Node("Adventurerobj" + i, area_member, false, typeof(Animator), typeof(AreaAdventurerObjScript));
			field.GetComponent<AreaAdventurerObjScript>().Adventurer = adventurer;
			foreach (GameObject g in new[] { shop, field })
			{
				Node("Adventurer", g, true, typeof(SkinnedMeshRenderer));
				Node("Select", g, false, typeof(SkinnedMeshRenderer));
			}
			GameObject parameter = Ui("AdventurerParameter" + i, parameters, false);
			Ui("Slider", parameter, true, typeof(Slider));
			Label("GohomeTime", parameter);
			Label("GohomeBadge", parameter, "!", false);
		}
		Node("master", adventurer, true, typeof(MasterObjScript)).transform.localPosition = new Vector3(-3f, 0f, 2f);
		Node("camera_pos_base", adventurer);
		Node("camera_pos_map_select", adventurer);
		Ui("areaadventurer_bg", adventurer, false, typeof(Image));

		GameObject window = Ui("select_adventurer_window", adventurer, false);
		Label("adventurer_name", window);
		GameObject area_map = Ui("adventure_area_map", window);
		for (int i = 0; i < AdventurerScript.maxarea; i++) Ui("area_minimap_" + i, area_map, false, typeof(Image));
		Stars("adventure_collectingability", window, 3);
		Label("adventurer_coin", window);
		GameObject map_select = Ui("map_select", window);
		GameObject map_point_layer = Ui("map_point_layer", map_select);
		for (int i = 0; i < AdventurerScript.maxarea; i++)
		{
			// Each pass needs its own copy of the index. The lambda captures a variable, and the
			// for loop's i is one variable shared by every pass. Capturing i itself would make
			// every map point call SelectMap(AdventurerScript.maxarea).
			int id = i;
			Btn("map_point_" + i, map_point_layer, () => script.SelectMap(id), false);
		}
		GameObject select_map_window = Ui("select_map_window", map_select);
		Label("map_name", select_map_window);
		Label("map_time", select_map_window);
		// The request button gets two listeners, which UnityEvent.Invoke runs in the order they
		// were added: ButtonRequestPush, then ButtonAdventurerPush. The back and close buttons
		// below likewise run their close action before ButtonClosePushSound.
		GameObject request = Btn("button_adventurer_request", window, () => script.ButtonRequestPush());
		request.GetComponent<Button>().onClick.AddListener(() => script.ButtonAdventurerPush());
		Btn("button_back", window, () => script.ButtonSelectAdventurerClosePush()).GetComponent<Button>().onClick.AddListener(() => script.ButtonClosePushSound());

		GameObject area_window = Ui("select_area_adventurer", adventurer, false);
		Label("area_adventurer_name", area_window);
		Label("area_adventurer_map", area_window);
		Label("area_adventurer_time", area_window);
		Btn("button_area_adventurer_close", area_window, () => script.ButtonSelectAreaAdventurerClosePush()).GetComponent<Button>().onClick.AddListener(() => script.ButtonClosePushSound());
		GameObject haul = Ui("item_list_window", adventurer, false);
		Ui("getitem_list", haul);
		Btn("button_itemget", haul, () => script.ButtonItemgetPush());
		GameObject master_window = Ui("master_message_window", adventurer, false);
		script.master_message = Label("message", master_window);
		Btn("button_master_close", master_window, () => script.ButtonMasterClosePush());
		// master_message and button_adventurer are both set before Wire runs. For
		// button_adventurer this matters. Wire finds nothing of that exact name under adventurer,
		// so it would fall back to the first match in the scene, the HUD's button_adventurer,
		// instead of the request button.
		script.button_adventurer = request;
	}

	static void BuildStudio()
	{
		GameObject studio = Node("studio", null, false);
		StudioScript script = studio.AddComponent<StudioScript>();
		// Wire leaves int arrays untouched, so the two-slot array is made here.
		script.combi_item = new int[2];
		Node("playerobj", studio, true, typeof(SkinnedMeshRenderer));
		Btn("button_recipe", studio, () => script.ButtonRecipePush());
		Btn("button_combi", studio, () => script.ButtonCombiPush());
		Ui("over_button_frame", studio, true, typeof(Image));
		Ui("recipe", studio);
		Ui("combi", studio);
		Ui("item_list_recipe", studio);
		Ui("select_item", Ui("item_list_combi", studio), false, typeof(Image));
		GameObject dialog = Ui("item_dialog", studio, false);
		Label("item_name", dialog);
		Ui("item_icon", dialog, true, typeof(Image));
		Ui("material_item_0", dialog, true, typeof(Image));
		Ui("material_item_1", dialog, true, typeof(Image));
		Label("material_item_0_name", dialog);
		Label("material_item_1_name", dialog);
		Label("item_material_title", dialog);
		Label("error_message", dialog, "", false);
		Btn("button_create", dialog, () => script.ButtonCreatePush());
		Btn("button_studio_dialog_close", dialog, () => script.ButtonItemDialogClosePush());
		GameObject create_dialog = Ui("item_create_dialog", studio, false);
		GameObject work = Ui("item_create_work", create_dialog);
		Ui("smoke", work, false, typeof(Image));
		Ui("create_dialog_material_0", work, true, typeof(Image));
		Ui("create_dialog_material_1", work, true, typeof(Image));
		GameObject completed = Ui("item_create_completed", create_dialog);
		Ui("complete_item", completed, false, typeof(Image));
		Label("complete_item_name", completed, "", false);
		Ui("create_message", completed, false, typeof(Image));
		Label("new_badge", completed, "NEW", false);
		Btn("button_complete", completed, () => script.ButtonCompletePush(), false);
		Ui("paperparticle", create_dialog, false);
		// Wire fills single Sprite fields but no sprite arrays, so the array is built here. It
		// holds four blank sprites named smoke_sp0 to smoke_sp3.
		script.smoke_sp = Enumerable.Range(0, 4).Select(i => new Sprite("smoke_sp" + i)).ToArray();
	}

	static void BuildRoom()
	{
		GameObject room = Node("room", null, false);
		room.AddComponent<RoomScript>();
		GameObject parent = Node("room_item_parent", room);
		// One holder is made per distinct add_itemname in RoomScript.room_item_data, plus
		// floor_hole and wall_old, which are the only holders that start active. Distinct keeps a
		// name listed twice from making two holders, since Transform.Find would only ever return
		// the first. Each holder has an active child named model.
		foreach (string name in RoomScript.room_item_data.Select(d => d.add_itemname).Concat(new[] { "floor_hole", "wall_old" }).Distinct())
			Node("model", Node(name, parent, name == "floor_hole" || name == "wall_old", typeof(MeshRenderer)), true, typeof(MeshRenderer));
		Node("playerobj", room, true, typeof(SkinnedMeshRenderer));
		Node("room_add_particle", room, false);
		Ui("room_item_list_content", Ui("room_item_list_window", room));
	}

	static void BuildPrefabs()
	{
		// RegisterResource marks each prefab and removes it from the roots. A prefab therefore
		// gets no OnEnable, Start or Update and appears in no scene search. Object.Instantiate
		// clones it into the scene as a new root.
		EngineLoop.RegisterResource("Other/item", Ui("item", null, true, typeof(Image)));
		GameObject num_frame = Ui("num_frame", null, true, typeof(Image));
		Label("num", num_frame);
		EngineLoop.RegisterResource("Other/num_frame", num_frame);
		GameObject counter_item = Node("counter_item", null);
		Node("item_sprite", counter_item, true, typeof(SpriteRenderer), typeof(BillboardScript));
		EngineLoop.RegisterResource("Other/counter_item", counter_item);
		EngineLoop.RegisterResource("Other/coin", Node("coin", null, true, typeof(MeshRenderer)));
		GameObject room_item = Ui("room_item", null, true, typeof(Image));
		Label("text", room_item);
		Label("price", room_item);
		Ui("icon", room_item, true, typeof(Image));
		Ui("buy_button", room_item, true, typeof(Image), typeof(Button));
		EngineLoop.RegisterResource("Other/room_item", room_item);
		GameObject order = Ui("Order", null, true, typeof(Image));
		Ui("reward_button", order, true, typeof(Image));
		Label("Text", order);
		Label("text_coin", order);
		Label("check", Ui("check_box", order, true, typeof(Image)), "✓");
		Label("new", order, "NEW");
		EngineLoop.RegisterResource("Other/Order", order);
		// Resources.LoadAll("Customer") returns all seven, because it matches every registered
		// path under Customer/.
		for (int i = 0; i < 7; i++)
		{
			// Customers wait out of sight until their Start puts them at the floor's entrance.
			GameObject customer = Node("customer" + i, null, true, typeof(CustomerScript), typeof(SphereCollider));
			customer.transform.localPosition = new Vector3(0f, -10f, 0f);
			// The collider is left non-trigger, so Physics treats each customer copy as a body
			// that meets the triggers built in BuildHome.
			customer.GetComponent<SphereCollider>().radius = 0.2f;
			customer.GetComponent<CustomerScript>().want = 100;
			EngineLoop.RegisterResource("Customer/customer" + i, customer);
		}
	}

	/// <summary>
	/// Wires each script's empty fields as the editor would: objects by the field's name, nearest
	/// first; the camera, the audio sources, and blank sprites, clips and materials.
	/// </summary>
	static void Wire(Camera camera, AudioSource au, AudioSource au_bgm)
	{
		foreach (MonoBehaviour script in EngineLoop.Scene().ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()))
		{
			// Only scripts in the global namespace are wired. Engine and UI classes such as Button
			// or Text keep their fields as they are.
			if (script.GetType().Namespace != null) continue;
			// Only public instance fields are read, so a private [SerializeField] field is not
			// wired.
			foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				// Camera and AudioSource fields are set even when already filled. Sprite, material
				// and clip fields are set only when empty, each with a blank asset named as the
				// field. A clip array is filled only if it already exists; for a field x of length
				// 2, its entries become x0 and x1.
				object value = f.GetValue(script);
				// An empty GameObject field first gets the first same-named object, ignoring case,
				// in a depth-first walk of the script's own object. Failing that, it gets the
				// first match in the whole scene in hierarchy order. A field with no match stops
				// the build with an exception. For example, a script on studio asking for
				// item_dialog gets the studio's dialog, not home's.
				if (f.FieldType == typeof(GameObject) && value == null)
				{
					GameObject found = Named(script.gameObject, f.Name) ?? EngineLoop.Scene().FirstOrDefault(g => Same(g, f.Name));
					f.SetValue(script, found ?? throw new InvalidOperationException(script.GetType().Name + "." + f.Name + " has no object"));
				}
				else if (f.FieldType == typeof(Camera)) f.SetValue(script, camera);
				else if (f.FieldType == typeof(AudioSource)) f.SetValue(script, f.Name == "au_bgm" ? au_bgm : au);
				else if (f.FieldType == typeof(Sprite) && value == null) f.SetValue(script, new Sprite(f.Name));
				else if (f.FieldType == typeof(Material) && value == null) f.SetValue(script, new Material(f.Name));
				else if (f.FieldType == typeof(AudioClip) && value == null) f.SetValue(script, new AudioClip(f.Name));
				else if (value is AudioClip[] clips) for (int i = 0; i < clips.Length; i++) clips[i] = new AudioClip(f.Name + i);
			}
		}
	}

	/// <summary>
	/// The comparison is OrdinalIgnoreCase, so a field named Item_Dialog matches an object named
	/// item_dialog.
	/// </summary>
	static bool Same(GameObject g, string name) => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// Checks the root, then each child's whole subtree in child order, and returns the first match
	/// found. A match deep inside an earlier child is found before one directly under a later
	/// child.
	/// </summary>
	static GameObject Named(GameObject root, string name)
	{
		if (Same(root, name)) return root;
		foreach (Transform child in root.transform)
		{
			GameObject found = Named(child.gameObject, name);
			if (found != null) return found;
		}
		return null;
	}
}
