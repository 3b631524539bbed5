/*
 * Runs the crafting screen, where items are made either from a known recipe or by pairing two
 * owned items. Inventory lives in ManagerScript.item_data. ItemlistUpdateDetails builds clickable
 * tile grids from it, and a tile click fills select_item_num or combi_item and opens the item
 * dialog, with create_flag deciding whether Create acts. ButtonCreatePush starts a one-second
 * smoke animation, and Update reveals success or failure when create_time runs out.
 * ButtonCompletePush then changes the counts, rebuilds both lists and saves. A select_item_num of
 * -1 marks a failed pairing, which yields item_data[0] instead.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class StudioScript : MonoBehaviour
{
    public Camera maincamera;
    public GameObject managerobject;
    /// <summary>
    /// Static, so it is shared across instances and kept while the screen is hidden. It holds the
    /// item id to be made, or -1 when a pairing matches no item (a failed make) or the dialog was
    /// closed.
    /// </summary>
    public static int select_item_num = 0;
    public GameObject recipe;
    public GameObject combi;
    public GameObject item_list_recipe;
    public GameObject item_list_combi;
    public GameObject item_dialog;
    public GameObject item_create_dialog;
    public GameObject item_name;
    public GameObject item_icon;
    public GameObject material_item_0;
    public GameObject material_item_1;
    public GameObject material_item_0_name;
    public GameObject material_item_1_name;
    public GameObject item_create_work;
    public GameObject item_create_completed;
    public GameObject over_button_frame;
    public GameObject button_recipe;
    public GameObject button_combi;
    public GameObject select_item;
    public GameObject button_create;
    public GameObject error_message;
    public GameObject smoke;
    public GameObject complete_item;
    public GameObject complete_item_name;
    public GameObject create_dialog_material_0;
    public GameObject create_dialog_material_1;
    public GameObject button_complete;
    public GameObject create_message;
    public GameObject paperparticle;
    public GameObject new_badge;
    public GameObject playerobj;
    public Material normal;
    public Material glad;
    /// <summary>
    /// Seconds left to show the glad material on playerobj; Update swaps back to the normal
    /// material when it runs out.
    /// </summary>
    public float glad_time;
    /// <summary>
    /// Number of tiles in the most recently built list. After ItemlistUpdate this is the combi
    /// list's count, because that list is built second.
    /// </summary>
    public int item_list_window_num;
    private Sprite[] item_sprites;
    private Sprite[] uitex_sprites;
    /// <summary>
    /// 0 while the recipe tab is shown, 1 for the combi tab; ButtonCompletePush uses it to choose
    /// which make counter to raise.
    /// </summary>
    public int studio_state;
    /// <summary>
    /// The two item ids picked on the combi tab, with -1 for an empty slot. It must already have at
    /// least two elements, since OnEnable writes both through ButtonRecipePush before Start runs on
    /// the first enable.
    /// </summary>
    public int[] combi_item;
    /// <summary>
    /// Whether the Create button starts a make; set by the select handlers and checked in
    /// ButtonCreatePush.
    /// </summary>
    public  bool create_flag;
    /// <summary>
    /// Seconds left before the result is revealed. Update acts only while it is above zero, and
    /// SmokeAnima keeps running until it drops below zero.
    /// </summary>
    public float create_time;
    /// <summary>
    /// Index into smoke_sp, cycled from 0 to 3, so smoke_sp needs at least four sprites.
    /// </summary>
    public int smoke_anima_id;
    public Sprite[] smoke_sp;
    public AudioSource au;
    public AudioClip completed_sound;
    public AudioClip failed_sound;
    public AudioClip smoke_sound;
    public AudioClip button_push_sound;
    public AudioClip button_cancel_sound;
    void OnEnable()
    {
        // Sprites are loaded before the lists are built because each tile looks up its sprite in
        // item_sprites. ButtonRecipePush then resets to the recipe tab and clears any pairing each
        // time the screen opens, and the camera is placed from values kept in ManagerScript.
        item_sprites = Resources.LoadAll<Sprite>("Texture/item");
        uitex_sprites = Resources.LoadAll<Sprite>("Texture/ui");
        ItemlistUpdate();
        ButtonRecipePush();
        studio_state = 0;
        create_flag = false;
        item_list_recipe.SetActive(true);
        item_list_combi.SetActive(false);
        error_message.SetActive(false);
        paperparticle.SetActive(false);
        maincamera.transform.position = ManagerScript.camera_pos;
        maincamera.GetComponent<Camera>().fieldOfView = ManagerScript.camera_field_of_view;
    }

    void Start()
    {
        // Both slots start empty; ButtonRecipePush in OnEnable has already done the same on the
        // first enable.
        combi_item[0] = -1;
        combi_item[1] = -1;
        item_list_window_num = 0;
    }

    void Update()
    {
        // A make is pending: count down, and on the frame the timer crosses zero, reveal the
        // result. create_time is not reset, and SmokeAnima stops once it is below zero.
        if (create_time > 0.0f)
        {
            create_time -= Time.deltaTime;
            if (create_time <= 0.0f)
            {
                // complete_item and its name were shrunk to zero scale in ButtonCreatePush, so
                // these tweens pop them up to full size over half a second.
                complete_item.SetActive(true);
                iTween.ScaleTo(complete_item, iTween.Hash("x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f));
                complete_item_name.SetActive(true);
                iTween.ScaleTo(complete_item_name, iTween.Hash("x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f));
                button_complete.SetActive(true);
                create_dialog_material_0.SetActive(false);
                create_dialog_material_1.SetActive(false);
                smoke.SetActive(false);
                create_message.SetActive(true);
                // -1 means the pairing matched no item, so the failure animation runs instead.
                if (select_item_num != -1)
                {
                    // Rotation is reset because a failure reveal tilts this same message object.
                    create_message.transform.localRotation = Quaternion.identity;
                    create_message.transform.localPosition = new Vector3(0.0f, 237.0f, 0.0f);
                    // Two chained tweens make a hop: up from 237 to 380 in 0.25 s, then, after a
                    // 0.25 s delay, down to 280.
                    iTween.MoveTo(create_message, iTween.Hash("y", 380, "easetype", iTween.EaseType.easeOutQuad, "time", 0.25f, "isLocal", true));
                    iTween.MoveTo(create_message, iTween.Hash("y", 280, "easetype", iTween.EaseType.easeInQuad, "time", 0.25f, "delay", 0.25f, "isLocal", true));
                    au.PlayOneShot(completed_sound);
                    paperparticle.SetActive(true);
                    playerobj.GetComponent<SkinnedMeshRenderer>().material = glad;
                    glad_time = 1.0f;
                    // On a first-time make, recipe is still false at this point, because
                    // ButtonCompletePush sets it only when the result is committed; that is what
                    // brings up the new badge.
                    if (!ManagerScript.item_data[select_item_num].recipe)
                    {
                        new_badge.SetActive(true);
                        iTween.ScaleTo(new_badge, iTween.Hash("x", 1, "y", 1, "easetype", iTween.EaseType.easeOutBack, "time", 0.5f, "delay", 0.25f));
                    }
                }

                else
                {
                    // Failure drops the message from y 1024 with a bounce to 280 over 0.5 s, then
                    // tilts it 15 degrees at 0.75 s, after the drop has settled.
                    create_message.transform.localPosition = new Vector3(0.0f, 1024.0f, 0.0f);
                    iTween.MoveTo(create_message, iTween.Hash("y", 280, "easetype", iTween.EaseType.easeOutBounce, "time", 0.5f, "isLocal", true));
                    iTween.RotateTo(create_message, iTween.Hash("z", 15, "time", 0.2f, "delay", 0.75f, "isLocal", true));
                    au.PlayOneShot(failed_sound);
                }
            }
        }

        // Counts down the one-second glad face started on success and restores the normal material
        // when it ends.
        if (glad_time > 0.0f)
        {
            glad_time -= Time.deltaTime;
            if (glad_time <= 0.0f)
            {
                playerobj.GetComponent<SkinnedMeshRenderer>().material = normal;
                glad_time = 0.0f;
            }
        }
    }

    /// <summary>
    /// Both lists are rebuilt together, since one make changes owned counts (combi list) and may
    /// add a known recipe (recipe list).
    /// </summary>
    public void ItemlistUpdate()
    {
        ItemlistUpdateDetails(0);
        ItemlistUpdateDetails(1);
    }

    /// <summary>
    /// state 0 fills item_list_recipe with every item whose recipe is known, and state 1 fills
    /// item_list_combi with every item owned at least once. The first pass counts tiles so the grid
    /// can be centred vertically before the second pass places them.
    /// </summary>
    public void ItemlistUpdateDetails(int state)
    {
        GameObject item_list_details = (state == 0) ? item_list_recipe : item_list_combi;
        if (item_list_details.transform.childCount > 0)
        {
            foreach (Transform n in item_list_details.transform)
            {
                // The select_item marker lives inside the list and is kept; other tiles are
                // destroyed. Destroy takes effect at the end of the frame, so until then the new
                // tiles are added alongside the old ones.
                if (n.name != "select_item")
                {
                    GameObject.Destroy(n.gameObject);
                }
            }
        }
        item_list_window_num = 0;
        foreach (ManagerScript.ItemData item in ManagerScript.item_data)
        {
            if ((state == 0 && item.recipe) || (state == 1 && item.num > 0))
            {
                item_list_window_num++;
            }
        }
        int i = 0;
        bool cflag = true;
        foreach (ManagerScript.ItemData item in ManagerScript.item_data)
        {
            if ((state == 0 && item.recipe) || (state == 1 && item.num > 0))
            {
                GameObject item_list_obj = Instantiate(Resources.Load("Other/item", typeof(GameObject))) as GameObject;
                item_list_obj.transform.SetParent(item_list_details.transform);
                item_list_obj.name = item.name;
                // Array.Find returns null when no sprite carries the item's spname, which leaves
                // the tile's image without a sprite.
                item_list_obj.GetComponent<Image>().sprite = System.Array.Find(item_sprites, (Sprite sprite) => sprite.name.Equals(item.spname));
                item_list_obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                // Five columns sit 100 units apart starting at x -210. Rows step down by 100 from
                // a top y of half the whole-row count times 100. With 7 tiles, 7/5 = 1, so the top
                // y is 50: tile 0 sits at (-210, 50) and tile 5 at (-210, -50).
                item_list_obj.GetComponent<RectTransform>().anchoredPosition = new Vector2((-210 + (i % 5) * 100), ((item_list_window_num) / 5) * 100 / 2 - (i / 5) * 100);
                if (state == 0)
                {
                    item_list_obj.AddComponent<Button>().onClick.AddListener(() => ItemSelectRecipe(item.id, item.name));
                    cflag = true;
                    // A recipe tile is dimmed when either of its two materials is not owned. cflag
                    // is reset for each tile, so one dimmed tile does not dim the next. Materials
                    // are looked up through item_data[item.id], which takes each item's id to be
                    // its index in the list.
                    if (ManagerScript.item_data[ManagerScript.item_data[item.id].material0].num <= 0)
                    {
                        cflag = false;
                    }
                    if (ManagerScript.item_data[ManagerScript.item_data[item.id].material1].num <= 0)
                    {
                        cflag = false;
                    }
                    if (!cflag)
                    {
                        item_list_obj.GetComponent<Image>().color = new Color32(51, 51, 51, 51);
                    }
                }

                else
                {
                    // The lambda reads the tile's position when clicked, so the selection marker
                    // lands where the tile is at that moment, after any scrolling.
                    item_list_obj.AddComponent<Button>().onClick.AddListener(() => ItemSelectCombi(item.id, item.name, item_list_obj.gameObject.transform.position));
                }

                // Only the combi list shows a count badge, and only when more than one is owned.
                if (item.num > 1 && state == 1)
                {
                    GameObject num_frame = (GameObject)Instantiate(Resources.Load("Other/num_frame", typeof(GameObject)));
                    num_frame.name = "num_frame";
                    num_frame.transform.SetParent(item_list_obj.transform);
                    num_frame.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                    num_frame.GetComponent<RectTransform>().localPosition = new Vector3(24, -24, 0);
                    num_frame.transform.FindChild("num").GetComponent<Text>().text = item.num.ToString();
                }
                i++;
            }
        }
        // Height is whole rows plus one row: 7 tiles give 7/5*100 + 100 = 200, and 10 tiles give
        // 300.
        item_list_details.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (item_list_window_num / 5) * 100 + 100);
    }
    void ItemSelectRecipe(int num, string name)
    {
        // Clicks are ignored while the dialog is open, so the selection cannot change underneath
        // it.
        if (item_dialog.activeSelf)
        {
            return;
        }
        select_item_num = num;
        item_dialog.SetActive(true);
        if (ManagerScript.setting_lang == 0)
        {
            item_name.GetComponent<Text>().text = ManagerScript.item_data[num].name_jp;
        }

        else
        {
            item_name.GetComponent<Text>().text = ManagerScript.item_data[num].name_en;
        }

        item_icon.GetComponent<Image>().sprite = System.Array.Find(item_sprites, (Sprite sprite) => sprite.name.Equals(ManagerScript.item_data[num].spname));
        int[] material = new int[2];
        material[0] = ManagerScript.item_data[num].material0;
        material[1] = ManagerScript.item_data[num].material1;
        material_item_0.GetComponent<Image>().sprite = System.Array.Find(item_sprites, (Sprite sprite) => sprite.name.Equals(ManagerScript.item_data[material[0]].spname));
        material_item_1.GetComponent<Image>().sprite = System.Array.Find(item_sprites, (Sprite sprite) => sprite.name.Equals(ManagerScript.item_data[material[1]].spname));
        if (ManagerScript.setting_lang == 0)
        {
            material_item_0_name.GetComponent<Text>().text = ManagerScript.item_data[material[0]].name_jp;
            material_item_1_name.GetComponent<Text>().text = ManagerScript.item_data[material[1]].name_jp;

        }

        else
        {
            material_item_0_name.GetComponent<Text>().text = ManagerScript.item_data[material[0]].name_en;
            material_item_1_name.GetComponent<Text>().text = ManagerScript.item_data[material[1]].name_en;
        }

        // The checks run in order and each failing one overwrites error_message. So when the item
        // is at 99 and a material is also missing, the material message is the one shown. Create
        // stays enabled only if all three checks pass.
        create_flag = true;
        if (ManagerScript.item_data[num].num >= 99)
        {
            create_flag = false;
            if (ManagerScript.setting_lang == 0)
            {
                error_message.GetComponent<Text>().text = "アイテム最大数は99です";
            }

            else
            {
                error_message.GetComponent<Text>().text = "The maximum number is 99";
            }
        }

        if (ManagerScript.item_data[material[0]].num <= 0)
        {
            create_flag = false;
            // A missing material's icon is dimmed to the same grey as a dimmed list tile. An owned
            // one is reset to full colour, because the same icon objects are reused between
            // dialogs.
            material_item_0.GetComponent<Image>().color = new Color32(51, 51, 51, 51);
            if (ManagerScript.setting_lang == 0)
            {
                error_message.GetComponent<Text>().text = "材料が足りません";
            }

            else
            {
                error_message.GetComponent<Text>().text = "Material shortage";
            }
        }

        else
        {
            material_item_0.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        if (ManagerScript.item_data[material[1]].num <= 0)
        {
            create_flag = false;
            material_item_1.GetComponent<Image>().color = new Color32(51, 51, 51, 51);
            if (ManagerScript.setting_lang == 0)
            {
                error_message.GetComponent<Text>().text = "材料が足りません";
            }

            else
            {
                error_message.GetComponent<Text>().text = "Material shortage";
            }
        }

        else
        {
            material_item_1.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }

        if (create_flag)
        {
            button_create.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
            error_message.SetActive(false);
        }

        else
        {
            // A disabled Create button is drawn at alpha 48, and ButtonCreatePush then only plays
            // the button sound.
            button_create.GetComponent<Image>().color = new Color32(255, 255, 255, 48);
            error_message.SetActive(true);
        }
        au.PlayOneShot(button_push_sound);
    }

    /// <summary>
    /// Handles taps on the combi tab as a two-slot selection. The first tap fills slot 0 and shows
    /// the marker, tapping that same item again clears it, and tapping a different item fills slot
    /// 1 and opens the dialog. An item therefore cannot be paired with itself.
    /// </summary>
    void ItemSelectCombi(int num, string name, Vector3 pos)
    {
        if (item_dialog.activeSelf)
        {
            return;
        }
        // The error text and Create colour are reset on every tap so that a previous dialog's
        // state does not carry over.
        error_message.SetActive(false);
        button_create.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        if (combi_item[0] == -1)
        {
            combi_item[0] = num;
            select_item.SetActive(true);
            select_item.transform.position = pos;
        }

        else if (combi_item[0] == num && combi_item[1] == -1)
        {
            combi_item[0] = -1;
            select_item.SetActive(false);
        }

        else if (combi_item[1] == -1)
        {
            if (combi_item[0] != num)
            {
                create_flag = true;
                combi_item[1] = num;
                item_dialog.SetActive(true);
                int compnum = -1;
                // Looks for an item whose two materials are the picked pair, in either order. If
                // several match, the last one in item_data wins; if none match, compnum stays -1,
                // which later produces a failure.
                foreach (ManagerScript.ItemData item in ManagerScript.item_data)
                {
                    if ((item.material0 == combi_item[0] && item.material1 == combi_item[1]) || (item.material1 == combi_item[0] && item.material0 == combi_item[1]))
                    {
                        compnum = item.id;
                    }
                }
                select_item_num = compnum;
                // Only a pairing whose recipe is already known shows its result and applies the 99
                // cap. An undiscovered result, or no match at all, shows ??? while Create stays
                // enabled, so the pairing can still be tried.
                if (compnum != -1 && ManagerScript.item_data[compnum].recipe)
                {
                    if (ManagerScript.setting_lang == 0)
                    {
                        item_name.GetComponent<Text>().text = ManagerScript.item_data[compnum].name_jp;
                    }

                    else
                    {
                        item_name.GetComponent<Text>().text = ManagerScript.item_data[compnum].name_en;
                    }
                    item_icon.GetComponent<Image>().sprite = System.Array.Find(item_sprites, (Sprite sprite) => sprite.name.Equals(ManagerScript.item_data[compnum].spname));
                    if (ManagerScript.item_data[compnum].num >= 99)
                    {
                        create_flag = false;
                        if (ManagerScript.setting_lang == 0)
                        {
                            error_message.GetComponent<Text>().text = "アイテム最大数は99です";
                        }

                        else
                        {
                            error_message.GetComponent<Text>().text = "The maximum number is 99";
                        }
                        error_message.SetActive(true);
                    }

                    else
                    {
                        error_message.SetActive(false);
                    }
                }

                else
                {
                    item_name.GetComponent<Text>().text = "???";
                    item_icon.GetComponent<Image>().sprite = System.Array.Find(uitex_sprites, (Sprite sprite) => sprite.name.Equals("ui_item_question"));
                }
                material_item_0.GetComponent<Image>().sprite = System.Array.Find(item_sprites, (Sprite sprite) => sprite.name.Equals(ManagerScript.item_data[combi_item[0]].spname));
                material_item_1.GetComponent<Image>().sprite = System.Array.Find(item_sprites, (Sprite sprite) => sprite.name.Equals(ManagerScript.item_data[combi_item[1]].spname));
                material_item_0.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                material_item_1.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                if (ManagerScript.setting_lang == 0)
                {
                    material_item_0_name.GetComponent<Text>().text = ManagerScript.item_data[combi_item[0]].name_jp;
                    material_item_1_name.GetComponent<Text>().text = ManagerScript.item_data[combi_item[1]].name_jp;
                }
                else
                {
                    material_item_0_name.GetComponent<Text>().text = ManagerScript.item_data[combi_item[0]].name_en;
                    material_item_1_name.GetComponent<Text>().text = ManagerScript.item_data[combi_item[1]].name_en;
                }
                item_dialog.SetActive(true);
                button_create.SetActive(true);
                if (create_flag)
                {
                    button_create.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                    error_message.SetActive(false);
                }

                else
                {
                    button_create.GetComponent<Image>().color = new Color32(255, 255, 255, 48);
                    error_message.SetActive(true);
                }
            }
        }
        au.PlayOneShot(button_push_sound);
    }

    /// <summary>
    /// Starts a make when create_flag allows it. The result is filled in now but kept hidden, and
    /// Update reveals it after create_time. A failed pairing shows item_data[0] with the failed
    /// caption.
    /// </summary>
    public void ButtonCreatePush()
    {
        if (create_flag)
        {
            if (select_item_num != -1)
            {
                complete_item.GetComponent<Image>().sprite = System.Array.Find(item_sprites, (Sprite sprite) => sprite.name.Equals(ManagerScript.item_data[select_item_num].spname));
                if (ManagerScript.setting_lang == 0)
                {
                    complete_item_name.GetComponent<Text>().text = ManagerScript.item_data[select_item_num].name_jp;
                }

                else
                {
                    complete_item_name.GetComponent<Text>().text = ManagerScript.item_data[select_item_num].name_en;
                }

                create_message.GetComponent<Image>().sprite = System.Array.Find(uitex_sprites, (Sprite sprite) => sprite.name.Equals("ui_text_completed"));
            }

            else
            {
                complete_item.GetComponent<Image>().sprite = System.Array.Find(item_sprites, (Sprite sprite) => sprite.name.Equals(ManagerScript.item_data[0].spname));
                if (ManagerScript.setting_lang == 0)
                {
                    complete_item_name.GetComponent<Text>().text = ManagerScript.item_data[0].name_jp;
                }

                else
                {
                    complete_item_name.GetComponent<Text>().text = ManagerScript.item_data[0].name_en;
                }

                create_message.GetComponent<Image>().sprite = System.Array.Find(uitex_sprites, (Sprite sprite) => sprite.name.Equals("ui_text_failed"));
            }
            // Resets everything a previous reveal left visible, scaled or rotated, so the reveal
            // tweens start from zero scale and no tilt.
            new_badge.SetActive(false);
            paperparticle.SetActive(false);
            complete_item.SetActive(false);
            complete_item.transform.localScale = new Vector3(0, 0, 0);
            complete_item_name.SetActive(false);
            complete_item_name.transform.localScale = new Vector3(0, 0, 0);
            create_message.SetActive(false);
            create_message.transform.localRotation = Quaternion.identity;
            create_dialog_material_0.SetActive(true);
            create_dialog_material_1.SetActive(true);
            create_dialog_material_0.GetComponent<Image>().sprite = material_item_0.GetComponent<Image>().sprite;
            create_dialog_material_1.GetComponent<Image>().sprite = material_item_1.GetComponent<Image>().sprite;
            // One second until Update reveals the result; meanwhile SmokeAnima swaps frames every
            // 0.2 s.
            create_time = 1.0f;
            smoke_anima_id = 0;
            smoke.SetActive(true);
            button_complete.SetActive(false);
            StartCoroutine(SmokeAnima());
            item_dialog.SetActive(false);
            item_create_dialog.SetActive(true);
            au.PlayOneShot(smoke_sound);
        }
        // Plays on every press, so a real make sounds both this and smoke_sound.
        au.PlayOneShot(button_push_sound);
    }

    /// <summary>
    /// Cycles the smoke frames 1, 2, 3, 0, ... every 0.2 s while create_time is not below zero; the
    /// first frame change comes 0.2 s after the start.
    /// </summary>
    IEnumerator SmokeAnima()
    {
        while (create_time >= 0.0f)
        {
            yield return new WaitForSeconds(0.2f);
            smoke_anima_id++;
            if (smoke_anima_id > 3)
            {
                smoke_anima_id = 0;
            }

            smoke.GetComponent<Image>().sprite = smoke_sp[smoke_anima_id];
        }
    }

    /// <summary>
    /// Commits the revealed result, and is also run from OnDisable. On success, the made item's two
    /// materials are used up (on the combi tab these are the picked pair), the made item rises by
    /// one up to 99, and its recipe becomes known. On failure, item_data[0] rises instead and the
    /// two picked items are used up.
    /// </summary>
    public void ButtonCompletePush()
    {
        if (select_item_num != -1)
        {
            int[] material = new int[2];
            material[0] = ManagerScript.item_data[select_item_num].material0;
            material[1] = ManagerScript.item_data[select_item_num].material1;
            ManagerScript.item_data[material[0]].num--;
            ManagerScript.item_data[material[1]].num--;
            ManagerScript.item_data[select_item_num].num++;
            if (ManagerScript.item_data[select_item_num].num > 99)
            {
                ManagerScript.item_data[select_item_num].num = 99;
            }
            ManagerScript.item_data[select_item_num].recipe = true;
            // studio_state picks the counter: makes from the recipe tab versus successful pairings
            // on the combi tab.
            if (studio_state == 0)
            {
                ManagerScript.studio_make_recipe_count++;
            }

            else
            {
                ManagerScript.studio_make_success_count++;
            }
        }

        else
        {
            ManagerScript.item_data[0].num++;
            if (ManagerScript.item_data[0].num > 99)
            {
                ManagerScript.item_data[0].num = 99;
            }

            ManagerScript.item_data[combi_item[0]].num--;
            ManagerScript.item_data[combi_item[1]].num--;
            ManagerScript.studio_make_trash_count++;
        }
        item_dialog.SetActive(false);
        item_create_dialog.SetActive(false);
        // The counts have changed, so both lists are rebuilt. The pairing and marker are then
        // cleared, and the data is saved through the ManagerScript on managerobject.
        ItemlistUpdate();
        select_item.SetActive(false);
        combi_item[0] = -1;
        combi_item[1] = -1;
        au.PlayOneShot(button_push_sound);
        managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();
    }

    /// <summary>
    /// Switches to the recipe tab and scrolls its list back to the top; any half-made pairing is
    /// dropped along with the marker.
    /// </summary>
    public void ButtonRecipePush()
    {
        studio_state = 0;
        recipe.SetActive(true);
        combi.SetActive(false);
        item_list_recipe.SetActive(true);
        item_list_combi.SetActive(false);
        select_item.SetActive(false);
        over_button_frame.GetComponent<RectTransform>().anchoredPosition = new Vector2(144, -192);
        button_recipe.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button_combi.GetComponent<Image>().color = new Color32(192, 192, 192, 255);
        combi_item[0] = -1;
        combi_item[1] = -1;
        au.PlayOneShot(button_push_sound);
        item_list_recipe.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Switches to the combi tab and scrolls it to the top. The pairing slots are left as they are,
    /// so pressing this while already on the combi tab keeps a half-made pick. Coming from the
    /// recipe tab, the slots are empty because ButtonRecipePush cleared them.
    /// </summary>
    public void ButtonCombiPush()
    {
        studio_state = 1;
        recipe.SetActive(false);
        combi.SetActive(true);
        item_list_recipe.SetActive(false);
        item_list_combi.SetActive(true);
        over_button_frame.GetComponent<RectTransform>().anchoredPosition = new Vector2(-144, -192);
        button_combi.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        button_recipe.GetComponent<Image>().color = new Color32(192, 192, 192, 255);
        au.PlayOneShot(button_push_sound);
        item_list_combi.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Cancels the dialog: select_item_num becomes -1 and the pairing and marker are cleared, so
    /// the next tap starts fresh.
    /// </summary>
    public void ButtonItemDialogClosePush()
    {
        item_dialog.SetActive(false);
        select_item_num = -1;
        select_item.SetActive(false);
        combi_item[0] = -1;
        combi_item[1] = -1;
        au.PlayOneShot(button_cancel_sound);
    }

    void OnDisable()
    {
        // If the screen closes while the result dialog is open, the result is committed anyway, so
        // consumed materials and rewards are not lost, and a reveal still to come is dropped.
        if (item_create_dialog.activeSelf)
        {
            ButtonCompletePush();
            create_time = 0.0f;
        }
    }
}
