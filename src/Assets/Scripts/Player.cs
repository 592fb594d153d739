/*
 * Keeps one Player as the static shared instance and loads its money balance from PlayerPrefs when
 * that instance is first set. Money additions update the field and are written to PlayerPrefs at
 * once, string values are stored and read under caller-given keys, and inventory items are passed
 * to Utils save-file helpers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Player : MonoBehaviour {

    public string fullName;
    public int money;
    public int energy;


    private List<Card> listCardsInventory; 

    public static Player sharedInstance;

    void Awake()
    {
        // The first Player to wake becomes the shared instance; any later one removes itself.
        if ( sharedInstance == null )
        {
            //if not, set instance to this
            sharedInstance = this;
            getSavedMoney();
        }
        else if ( sharedInstance != this )
        {
            // This removes only the component, leaving its GameObject in the scene.
            Destroy( this );
        }
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public int getMoney()
    {
        return this.money;
    }


    void getSavedMoney()
    {
        int money = 0;
        // Without a stored key the field keeps its Inspector value.
        if (PlayerPrefs.HasKey("money"))
        {

            money = PlayerPrefs.GetInt("money");
            this.money = money;

        }
    }

    public void addSavedMoney(int addMoney)
    {

        this.money = this.money+ addMoney ;

            PlayerPrefs.SetInt("money", this.money);
            
          PlayerPrefs.Save();

    }

    public void saveDataCode(string code,string value)
    {
        PlayerPrefs.SetString(code,value);

        PlayerPrefs.Save();

    }

    public string getSaveDataCode(string code)
    {
       

        string value = null;

        if (PlayerPrefs.HasKey(code))
        {

            value = PlayerPrefs.GetString(code);


        }

        return value;
    }


    public void addItemInventory(Item newItem)
    {

        Utils.saveDataFile(SaveGameConstants.SAVE_GAME_3_ITEMS, newItem.code,null,1);



    }


    public List<SaveGameEntity.ItemData>  getAllItemInventory()
    {

        List<SaveGameEntity.ItemData> list = Utils.loadDataFile_3_items();

        return list;


    }










}
