/*
 * Runs a room-decoration shop. A static table of room items drives a scrollable list of buy rows.
 * Buying an item spends coins, shows the item's scene object and hides the object it replaces,
 * plays a short celebration, then saves. OnEnable loads the icon sprites before it builds the
 * list, because the list looks them up. Update counts down the celebration timer that a purchase
 * sets, and ReturnRestart re-applies the stored purchase states to the scene objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine.EventSystems;

public class RoomScript : MonoBehaviour
{
    public Camera maincamera;
    public GameObject managerobject;

    public GameObject room_item_list_content;

    public GameObject room_item_parent;
    public GameObject playerobj;
    public Material normal, glad;
    public float glad_time;
    public GameObject room_add_particle;

    public GameObject room_item_list_window;

    public AudioSource au;
    public AudioClip update_effect_sound;

    /// <summary>
    /// RoomlistUpdate reads exactly this many table entries, so this value must not exceed the
    /// table's length.
    /// </summary>
    public static readonly int maxroomitem = 20;
    public struct RoomItemData
    {
        public int id;

        public string name_en;
        public string name_jp;

        public string add_itemname;
        public string del_itemname;

        /// <summary>
        /// This is the table index of the entry that must be bought before this one is listed, and
        /// -1 means there is no prerequisite.
        /// </summary>
        public int prev_id;

        public int price;

        public int state; //0=未購入　1=購入済み
        public RoomItemData(int id, string name_en, string name_jp, string add_itemname, string del_itemname, int prev_id, int price, int state)
        {
            this.id = id;
            this.name_en = name_en;
            this.name_jp = name_jp;
            this.add_itemname = add_itemname;
            this.del_itemname = del_itemname;
            this.prev_id = prev_id;
            this.price = price;
            this.state = state;
        }
    }

    /// <summary>
    /// Each entry's id equals its array position, because prev_id and RoomItemBuy use ids as
    /// indexes. For example, Bed (19) appears only after Cheap bed (2), which appears only after
    /// Floor repair (0), and buying Bed hides "cheapbed".
    /// </summary>
    public static RoomItemData[] room_item_data = new RoomItemData[] {
        new RoomItemData(0, "Floor repair", "床補修", "floor", "floor_hole", -1, 500, 0),
        new RoomItemData(1, "Wall", "壁", "wall", "wall_old", -1, 3500, 0),

        new RoomItemData(2, "Cheap bed", "安いベッド", "cheapbed", "", 0, 300, 0),
        new RoomItemData(3, "Carpet", "じゅうたん", "carpet", "", 0, 1000, 0),
        new RoomItemData(4, "Clock", "置き時計", "clock", "", 0, 2000, 0),
        new RoomItemData(5, "Globe", "地球儀", "globe", "", 0, 1000, 0),
        new RoomItemData(6, "Curtain", "カーテン", "curtain", "", 0, 1000, 0),
        new RoomItemData(7, "Stool", "スツール", "stool", "", 0, 3000, 0),
        new RoomItemData(8, "Cushion", "クッション", "cushion", "", 7, 300, 0),
        new RoomItemData(9, "Table", "テーブル", "table", "", 0, 3000, 0),
        new RoomItemData(10, "Shelf", "棚", "shelf", "", 0, 3000, 0),
        new RoomItemData(11, "Bookshelf", "本棚", "bookshelf", "", 0, 3000, 0),
        new RoomItemData(12, "Paint", "絵画", "paint", "", 0, 1000, 0),
        new RoomItemData(13, "Houseplant", "観葉植物", "houseplant", "", 10, 300, 0),
        new RoomItemData(14, "Fireplace", "暖炉", "fireplace", "", 0, 5000, 0),
        new RoomItemData(15, "Candlestick", "燭台", "candlestick", "", 9, 3000, 0),
        new RoomItemData(16, "Chandelier", "スタンドライト", "chandelier", "", 0, 3000, 0),
        new RoomItemData(17, "Pottery", "壺", "pottery", "", 10, 300, 0),
        new RoomItemData(18, "Book", "本", "book", "", 11, 300, 0),

        new RoomItemData(19, "Bed", "ベッド", "bed", "cheapbed", 2, 4000, 0)
    };

    /// <summary>
    /// Icons are matched to items by the sprite name "room_item_" plus the id.
    /// </summary>
    private Sprite[] item_sprites;

    void OnEnable()
    {
        item_sprites = Resources.LoadAll<Sprite>("Texture/room_item");

        RoomlistUpdate();

        //保存されていたカメラ位置とズーム率を使用する
        maincamera.transform.position = ManagerScript.camera_pos;
        // This restores the camera position and zoom from values held statically on ManagerScript.
        maincamera.GetComponent<Camera>().fieldOfView = ManagerScript.camera_field_of_view;
    }

    // Use this for initialization
    void Start()
    {
        glad_time = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer is positive only after a purchase sets it to one second, and it is clamped to
        // zero once it runs out.
        if (glad_time > 0)
        {
            glad_time -= Time.deltaTime;
            if (glad_time <= 0)
            {
                playerobj.GetComponent<SkinnedMeshRenderer>().material = normal;
                glad_time = 0.0f;
                room_add_particle.SetActive(false);
            }
        }
    }

    public void RoomlistUpdate()
    {
        if (room_item_list_content.transform.childCount > 0)
        {
            foreach (Transform n in room_item_list_content.transform)
            {
                // Destroy takes effect at the end of the frame, but the new rows are placed by
                // absolute position, so the old rows do not shift them.
                Destroy(n.gameObject);
            }
        }

        int enablecount = 0;

        for (int i = 0; i < maxroomitem; ++i)
        {
            // Only unbought items whose prerequisite has already been bought get a row.
            if (room_item_data[i].state == 0)
            {
                if (room_item_data[i].prev_id != -1)
                {
                    //一つ前の床補修や部屋アイテムが未購入なら、まだ表示しない
                    if (room_item_data[room_item_data[i].prev_id].state == 0)
                    {
                        continue;
                    }
                }

                //room_item_objをリスト用にコピー
                GameObject room_item_obj = Instantiate(Resources.Load("Other/room_item", typeof(GameObject))) as GameObject;
                room_item_obj.transform.SetParent(room_item_list_content.transform);
                room_item_obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                // Rows are stacked 68 units apart, starting 32 units down. The third visible row
                // (enablecount 2) sits at y = -32 - 136 = -168, and the content height becomes
                // (2+1)*68 = 204.
                room_item_obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -32 - (enablecount * 68));

                room_item_list_content.GetComponent<RectTransform>().sizeDelta = new Vector2(0, (enablecount+1)*68);
                room_item_obj.name = "room_item" + room_item_data[i].id;

                // A language setting of 0 selects the Japanese name, and any other value selects
                // English.
                if (ManagerScript.setting_lang==0)
                {
                    room_item_obj.transform.FindChild("text").GetComponent<Text>().text = room_item_data[i].name_jp;
                }
                else
                {
                    room_item_obj.transform.FindChild("text").GetComponent<Text>().text = room_item_data[i].name_en;
                }

                room_item_obj.transform.FindChild("price").GetComponent<Text>().text = room_item_data[i].price.ToString();

                // If no sprite has a matching name, Array.Find returns null and the icon is left
                // empty.
                room_item_obj.transform.FindChild("icon").GetComponent<Image>().sprite = Array.Find<Sprite>(item_sprites, (sprite) => sprite.name.Equals("room_item_" + room_item_data[i].id) );

                //ボタンイベント
                int room_item_id = room_item_data[i].id;
                enablecount++;
                room_item_obj.transform.FindChild("buy_button").transform.GetComponent<Button>().onClick.AddListener(() =>
                {
                    RoomItemBuy(room_item_id);
                });

                // Affordability is decided when the list is built. A purchase rebuilds the list,
                // so the remaining rows reflect the new balance.
                if (ManagerScript.coin<room_item_data[i].price)
                {
                    room_item_obj.transform.FindChild("buy_button").GetComponent<Button>().interactable = false;
                    room_item_obj.transform.FindChild("price").GetComponent<Text>().color = new Color32(238, 57, 45,255);
                }
                else
                {
                    room_item_obj.transform.FindChild("buy_button").GetComponent<Button>().interactable = true;
                    room_item_obj.transform.FindChild("price").GetComponent<Text>().color = new Color32(85, 57, 45,255);
                }
            }
        }

        // The window closes once nothing is left to buy.
        if (enablecount == 0) room_item_list_window.SetActive(false);
    }

    /// <summary>
    /// num is both the item id and its table index.
    /// </summary>
    private void RoomItemBuy(int num)
    {
        if (room_item_data[num].state == 1) return;     //すでに購入済みだったら帰る

        if (ManagerScript.coin<room_item_data[num].price) return;   //所持コインが足りなかったら帰る・・・が、ここは通らないと思う(ボタンが無効になってるはず)

        ManagerScript.coin -= room_item_data[num].price;

        // FindChild looks only at direct children of room_item_parent, by name.
        GameObject add_item = room_item_parent.transform.FindChild(room_item_data[num].add_itemname).gameObject;
        add_item.SetActive(true);

        if (room_item_data[num].del_itemname != "")
        {
            room_item_parent.transform.FindChild(room_item_data[num].del_itemname).gameObject.SetActive(false);
        }

        // Indexing the array writes to the stored struct itself. This must come before
        // RoomlistUpdate so the bought row disappears and its dependents appear.
        room_item_data[num].state = 1;  //購入済みにする

        //アイテム増え演出(足場作り)
        {
            // The floor repair (0) and other items (above 1) have separate counters, while the
            // wall (1) updates neither.
            if (num == 0)
            {
                ManagerScript.room_floorrepair_count++;
            }
            else if (num > 1)
            {
                ManagerScript.room_item_buy++;
            }

            RoomlistUpdate();
            playerobj.GetComponent<SkinnedMeshRenderer>().material = glad;
            glad_time = 1.0f;
            room_add_particle.SetActive(true);
            // The particle is placed at the first child of the shown object, so every add_itemname
            // object needs at least one child.
            room_add_particle.transform.position = add_item.transform.GetChild(0).transform.position;
            au.PlayOneShot(update_effect_sound);
        }

        //購入したらすぐに保存しておく
        managerobject.GetComponent<ManagerScript>().DataSaveRoomScript();
        managerobject.GetComponent<ManagerScript>().DataSaveManagerScript();
    }

    //部屋をタップして、Mainに帰る時に復旧する
    public void ReturnRestart()
    {
        // The loop only reads each struct copy and re-applies show and hide for every bought
        // entry.
        foreach (RoomItemData room_item_data_element in room_item_data)
        {
            if (room_item_data_element.state == 1)
            {
                room_item_parent.transform.FindChild(room_item_data_element.add_itemname).gameObject.SetActive(true);

                if (room_item_data_element.del_itemname != "")
                {
                    room_item_parent.transform.FindChild(room_item_data_element.del_itemname).gameObject.SetActive(false);
                }
            }
        }
    }
}
