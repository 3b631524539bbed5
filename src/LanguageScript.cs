/*
 * Switches the visible UI between Japanese and English by overwriting the sprite of each button's
 * Image and the text of each label's Text. LanguageJa and LanguageEn write to the same 24 objects,
 * so whichever was called last decides the language shown. The class keeps no record of the
 * current language, and nothing in it calls either method. Until one of them runs, the scene shows
 * whatever sprites and text it was authored with.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageScript : MonoBehaviour
{
    /// <summary>
    /// These 24 GameObject references are set in the Inspector. Each must carry the component its
    /// line in the switch methods reads: an Image for 17 of them and a Text for 7. If it doesn't,
    /// GetComponent returns null and that method throws partway through, leaving the UI in a mix of
    /// both languages.
    /// </summary>
    public GameObject button_home;
    public GameObject button_studio;
    public GameObject button_adventurer;
    public GameObject button_order;
    public GameObject button_room;
    public GameObject button_counter;
    public GameObject button_extension;
    public GameObject button_setting;

    /// <summary>
    /// Image-backed buttons and Text labels are mixed in this group. Check the switch methods to
    /// see which component each one needs before changing its type in the scene.
    /// </summary>
    public GameObject button_itemset;
    public GameObject item_popularity;
    public GameObject item_returnsleep_list_window_comment;
    public GameObject button_recipe;
    public GameObject button_combi;
    public GameObject button_create;
    public GameObject button_complete;
    public GameObject item_material_title;
    public GameObject error_message;
    public GameObject button_adventurer_request;
    public GameObject button_itemget;
    public GameObject adventure_collectingability;
    public GameObject button_back;
    public GameObject button_moreapps;
    public GameObject setting_se;
    public GameObject setting_lang;

    /// <summary>
    /// There are 17 Japanese sprites, one for each Image-backed button. Text labels have no sprite
    /// here; their strings are literals inside LanguageJa.
    /// </summary>
    public Sprite button_home_ja;
    public Sprite button_studio_ja;
    public Sprite button_adventurer_ja;
    public Sprite button_order_ja;
    public Sprite button_room_ja;
    public Sprite button_counter_ja;
    public Sprite button_extension_ja;
    public Sprite button_setting_ja;

    public Sprite button_itemset_ja;
    public Sprite button_recipe_ja;
    public Sprite button_combi_ja;
    public Sprite button_create_ja;
    public Sprite button_complete_ja;
    public Sprite button_adventurer_request_ja;
    public Sprite button_itemget_ja;
    public Sprite button_back_ja;
    public Sprite button_moreapps_ja;


    /// <summary>
    /// These 17 English sprites match the Japanese set by name. Add a new button to both sets and
    /// to both switch methods, or one language will keep the other's image.
    /// </summary>
    public Sprite button_home_en;
    public Sprite button_studio_en;
    public Sprite button_adventurer_en;
    public Sprite button_order_en;
    public Sprite button_room_en;
    public Sprite button_counter_en;
    public Sprite button_extension_en;
    public Sprite button_setting_en;

    public Sprite button_itemset_en;
    public Sprite button_recipe_en;
    public Sprite button_combi_en;
    public Sprite button_create_en;
    public Sprite button_complete_en;
    public Sprite button_adventurer_request_en;
    public Sprite button_itemget_en;
    public Sprite button_back_en;
    public Sprite button_moreapps_en;



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Every visible element is reassigned from scratch, so calling this repeatedly is harmless.
    /// Any element left out would keep the previous language's look.
    /// </summary>
    public void LanguageJa()
    {
        button_home.GetComponent<Image>().sprite = button_home_ja;
        button_studio.GetComponent<Image>().sprite = button_studio_ja;
        button_adventurer.GetComponent<Image>().sprite = button_adventurer_ja;
        button_order.GetComponent<Image>().sprite = button_order_ja;
        button_room.GetComponent<Image>().sprite = button_room_ja;
        button_counter.GetComponent<Image>().sprite = button_counter_ja;
        button_extension.GetComponent<Image>().sprite = button_extension_ja;
        button_setting.GetComponent<Image>().sprite = button_setting_ja;

        button_itemset.GetComponent<Image>().sprite = button_itemset_ja;
        // Label text is written directly as literals. Its English counterpart sits at the same
        // position in LanguageEn.
        item_popularity.GetComponent<Text>().text = "商品の人気度";
        item_returnsleep_list_window_comment.GetComponent<Text>().text = "不在時に販売されたアイテム";
        button_recipe.GetComponent<Image>().sprite = button_recipe_ja;
        button_combi.GetComponent<Image>().sprite = button_combi_ja;
        button_create.GetComponent<Image>().sprite = button_create_ja;
        button_complete.GetComponent<Image>().sprite = button_complete_ja;
        item_material_title.GetComponent<Text>().text = "材料";
        error_message.GetComponent<Text>().text = "材料が足りません";
        button_adventurer_request.GetComponent<Image>().sprite = button_adventurer_request_ja;
        button_itemget.GetComponent<Image>().sprite = button_itemget_ja;
        adventure_collectingability.GetComponent<Text>().text = "収集能力";
        button_back.GetComponent<Image>().sprite = button_back_ja;
        button_moreapps.GetComponent<Image>().sprite = button_moreapps_ja;
        setting_se.GetComponent<Text>().text = "サウンド";
        setting_lang.GetComponent<Text>().text = "言語";
    }
    /// <summary>
    /// This mirrors LanguageJa line for line and in the same order. Keep the two methods aligned so
    /// that each object is set in both.
    /// </summary>
    public void LanguageEn()
    {
        button_home.GetComponent<Image>().sprite = button_home_en;
        button_studio.GetComponent<Image>().sprite = button_studio_en;
        button_adventurer.GetComponent<Image>().sprite = button_adventurer_en;
        button_order.GetComponent<Image>().sprite = button_order_en;
        button_room.GetComponent<Image>().sprite = button_room_en;
        button_counter.GetComponent<Image>().sprite = button_counter_en;
        button_extension.GetComponent<Image>().sprite = button_extension_en;
        button_setting.GetComponent<Image>().sprite = button_setting_en;

        // English label strings are usually longer than the Japanese ones. The Text components
        // must fit or wrap them.
        button_itemset.GetComponent<Image>().sprite = button_itemset_en;
        item_popularity.GetComponent<Text>().text = "Item Popularity";
        item_returnsleep_list_window_comment.GetComponent<Text>().text = "Item sold in absence";
        button_recipe.GetComponent<Image>().sprite = button_recipe_en;
        button_combi.GetComponent<Image>().sprite = button_combi_en;
        button_create.GetComponent<Image>().sprite = button_create_en;
        button_complete.GetComponent<Image>().sprite = button_complete_en;
        item_material_title.GetComponent<Text>().text = "Material";
        error_message.GetComponent<Text>().text = "Material shortage";
        button_adventurer_request.GetComponent<Image>().sprite = button_adventurer_request_en;
        button_itemget.GetComponent<Image>().sprite = button_itemget_en;
        adventure_collectingability.GetComponent<Text>().text = "Collecting ability";
        button_back.GetComponent<Image>().sprite = button_back_en;
        button_moreapps.GetComponent<Image>().sprite = button_moreapps_en;
        setting_se.GetComponent<Text>().text = "Sound";
        // This is the last assignment. If an earlier line throws, this label keeps its old text.
        setting_lang.GetComponent<Text>().text = "Language";
    }
}
