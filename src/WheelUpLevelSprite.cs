/// <summary>
/// Shows and sells the wheel upgrades of the currently selected car. Fresh reads that car's
/// CarData, then sets this button's image, the car's wheel sprite, the next price and the level.
/// FreshModule then redraws the three tiles of the pop-up board, which a press on this button
/// shows. Tapping a tile runs OnTap0, OnTap1 or OnTap2, which charge or refund Main's money and
/// change wheelLevelUnlock and nowwheelLevel on the shared CarData, then call selectpage.FreshList.
/// The cardata field is set only in Fresh, so Fresh must run before any tile is tapped.
/// </summary>
public class WheelUpLevelSprite : UpLevelSpriteCtrl
{

    /// <summary>
    /// Pop-up board whose list holds the wheel tiles; tile indexes 0 to 2 match the wheel levels
    /// and the entries of wheelLevelMoney, wheelLevelUnlock and wheelLevelName.
    /// </summary>
    public ModuleBroad broad;
    /// <summary>
    /// Loaded in Fresh from the car at carselect.nowIndex and shared with the tap handlers; it is
    /// null until Fresh has run once.
    /// </summary>
    private CarData cardata;
    public CarSelectCtrl selectpage;
    void Start()
    {
        GetComponent<tk2dButton>().ButtonDownEvent += OnDown;
        // Parks the board far below the view; it stays there until a press on this button calls
        // broad.Show.
        broad.transform.localPosition = new UnityEngine.Vector3(0, -10000, 0);
        // Handlers are bound to tiles by fixed index, so broad.list needs at least three entries.
        broad.list[0].GetComponent<tk2dButton>().ButtonPressedEvent += OnTap0;
        broad.list[1].GetComponent<tk2dButton>().ButtonPressedEvent += OnTap1;
        broad.list[2].GetComponent<tk2dButton>().ButtonPressedEvent += OnTap2;
    }
    void OnTap0(tk2dButton evt)
    {
        // Story and endless modes buy a level outright: a locked level is paid for once and stays
        // unlocked, and an already unlocked level is equipped at no cost.
        if (Main.GetSingle().mode == Main.STORY || Main.GetSingle().mode == Main.ENDLESS)
        {

            if (!cardata.wheelLevelUnlock[0])
            {
                // Money equal to the price is enough; for example, 500 money buys a 500 level and
                // leaves 0.
                if (Main.GetSingle().money >= cardata.wheelLevelMoney[0])
                {

                    Main.GetSingle().money -= cardata.wheelLevelMoney[0];
                    cardata.nowwheelLevel = 0;
                    cardata.wheelLevelUnlock[0] = true;
                    Main.GetSingle().PlaySoundEffect("money", 1, 1, 0, 0);
                    Main.GetSingle().PlaySoundEffect("instal", 1, 1, 0, 0);

                }
                else
                {
                    NeedMoreCash.Show();
                }
            }
            else
            {
                cardata.nowwheelLevel = 0;
                Main.GetSingle().PlaySoundEffect("instal", 1, 1, 0, 0);
            }


        }
        // Championship trades the current wheels in: the equipped level's price is refunded, the
        // new price is charged, and only level 0 and the chosen level stay unlocked.
        if (Main.GetSingle().mode == Main.CHAMPIONSHIP)
        {
            // Example: level 1 equipped at 300, money 200, level 0 priced 100; 300 + 200 > 100
            // passes, and money ends at 200 + 300 - 100 = 400.
            if (cardata.wheelLevelMoney[cardata.nowwheelLevel] + Main.GetSingle().money > cardata.wheelLevelMoney[0])
            {
                cardata.wheelLevelUnlock[0] = true;
                cardata.wheelLevelUnlock[1] = false;
                cardata.wheelLevelUnlock[2] = false;
                Main.GetSingle().money += cardata.wheelLevelMoney[cardata.nowwheelLevel];
                Main.GetSingle().money -= cardata.wheelLevelMoney[0];
                cardata.nowwheelLevel = 0;
                cardata.wheelLevelUnlock[0] = true;
                Main.GetSingle().PlaySoundEffect("money", 1, 1, 0, 0);
                Main.GetSingle().PlaySoundEffect("instal", 1, 1, 0, 0);

            }
        }
        // Runs in every mode and even when nothing was bought, so the selection page redraws after
        // any tap.
        selectpage.FreshList();

    }
    void OnTap1(tk2dButton evt)
    {
        // Same purchase rules as OnTap0, applied to level 1.
        if (Main.GetSingle().mode == Main.STORY || Main.GetSingle().mode == Main.ENDLESS)
        {
            if (!cardata.wheelLevelUnlock[1])
            {
                if (Main.GetSingle().money >= cardata.wheelLevelMoney[1])
                {
                    Main.GetSingle().money -= cardata.wheelLevelMoney[1];
                    cardata.nowwheelLevel = 1;
                    cardata.wheelLevelUnlock[1] = true;
                    Main.GetSingle().PlaySoundEffect("money", 1, 1, 0, 0);
                    Main.GetSingle().PlaySoundEffect("instal", 1, 1, 0, 0);

                }
                else
                {
                    NeedMoreCash.Show();
                }
            }
            else
            {
                cardata.nowwheelLevel = 1;
                Main.GetSingle().PlaySoundEffect("instal", 1, 1, 0, 0);
            }


        }
        if (Main.GetSingle().mode == Main.CHAMPIONSHIP)
        {
            // Example: level 2 equipped at 900, money 0, level 1 priced 400; 900 > 400 passes,
            // money becomes 900 - 400 = 500 and level 2 is locked again.
            if (cardata.wheelLevelMoney[cardata.nowwheelLevel] + Main.GetSingle().money > cardata.wheelLevelMoney[1])
            {
                cardata.wheelLevelUnlock[0] = true;
                cardata.wheelLevelUnlock[1] = false;
                cardata.wheelLevelUnlock[2] = false;
                Main.GetSingle().money += cardata.wheelLevelMoney[cardata.nowwheelLevel];
                Main.GetSingle().money -= cardata.wheelLevelMoney[1];
                cardata.nowwheelLevel = 1;
                cardata.wheelLevelUnlock[1] = true;
                Main.GetSingle().PlaySoundEffect("money", 1, 1, 0, 0);
                Main.GetSingle().PlaySoundEffect("instal", 1, 1, 0, 0);

            }
        }



        selectpage.FreshList();


    }
    void OnTap2(tk2dButton evt)
    {
        if (Main.GetSingle().mode == Main.STORY || Main.GetSingle().mode == Main.ENDLESS)
        {
            if (!cardata.wheelLevelUnlock[2])
            {
                // In story and endless, level 2 can only be bought once level 1 is unlocked;
                // otherwise the tap returns early and skips FreshList too.
                if (!cardata.wheelLevelUnlock[1])
                {
                    return;
                }
                if (Main.GetSingle().money >= cardata.wheelLevelMoney[2])
                {
                    Main.GetSingle().money -= cardata.wheelLevelMoney[2];
                    cardata.nowwheelLevel = 2;
                    cardata.wheelLevelUnlock[2] = true;
                    Main.GetSingle().PlaySoundEffect("money", 1, 1, 0, 0);
                    Main.GetSingle().PlaySoundEffect("instal", 1, 1, 0, 0);

                }
                else
                {
                    NeedMoreCash.Show();
                }
            }
            else
            {
                cardata.nowwheelLevel = 2;
                Main.GetSingle().PlaySoundEffect("instal", 1, 1, 0, 0);
            }

        }
        if (Main.GetSingle().mode == Main.CHAMPIONSHIP)
        {
            // This branch has no level-1 check, so in championship level 2 is reachable straight
            // from level 0.
            if (cardata.wheelLevelMoney[cardata.nowwheelLevel] + Main.GetSingle().money > cardata.wheelLevelMoney[2])
            {
                cardata.wheelLevelUnlock[0] = true;
                cardata.wheelLevelUnlock[1] = false;
                cardata.wheelLevelUnlock[2] = false;
                Main.GetSingle().money += cardata.wheelLevelMoney[cardata.nowwheelLevel];
                Main.GetSingle().money -= cardata.wheelLevelMoney[2];
                cardata.nowwheelLevel = 2;
                cardata.wheelLevelUnlock[2] = true;
                Main.GetSingle().PlaySoundEffect("money", 1, 1, 0, 0);
                Main.GetSingle().PlaySoundEffect("instal", 1, 1, 0, 0);

            }
        }
        selectpage.FreshList();



    }

    /// <summary>
    /// Redraws every tile from cardata. Unlocked tiles show their name and "Tap to setup", and
    /// locked tiles show the lock and their price. Afterwards the equipped tile is marked active.
    /// The loop runs over wheelLevelUnlock.Length, so broad.list must have at least that many
    /// tiles.
    /// </summary>
    void FreshModule()
    {
        broad.list[0].SetImage(image.Collection, "wheel1", 3);
        broad.list[1].SetImage(image.Collection, "wheel2", 3);
        broad.list[2].SetImage(image.Collection, "wheel3", 3);
        for (int index = 0; index < cardata.wheelLevelUnlock.Length; index++)
        {

            if (cardata.wheelLevelUnlock[index])
            {
                broad.list[index].SetNoActive(false);
                broad.list[index].infoText.Text = cardata.wheelLevelName[index];
                broad.list[index].uptran.localScale = new UnityEngine.Vector3(0, 0, 0);
                broad.list[index].lockMoneyText.Text = string.Empty;
                broad.list[index].titleText.Text = "Tap to setup";
            }
            else
            {
                broad.list[index].SetLock();
                broad.list[index].lockMoneyText.Text = "$" + Main.ReturnMoneytxt(cardata.wheelLevelMoney[index]);
                broad.list[index].infoText.Text = cardata.wheelLevelName[index];
                broad.list[index].uptran.localScale = new UnityEngine.Vector3(0, 0, 0);
                // A locked tile is highlighted when the level before it is unlocked and money
                // strictly exceeds its price; if the car itself is unlocked, this button's
                // background lights as well.
                if (cardata.wheelLevelUnlock[index - 1] && Main.GetSingle().money > cardata.wheelLevelMoney[index])
                {
                    broad.list[index].SetOutLineLightColor();
                    if (cardata.isUnlock) { SetBgLight(); }
                }

            }

        }

        // Done after the loop so "Setup" on the equipped tile overrides the "Tap to setup" written
        // above.
        broad.list[cardata.nowwheelLevel].SetActive(true);
        broad.list[cardata.nowwheelLevel].titleText.Text = "Setup";

    }

    void OnDown(tk2dButton evt)
    {
        broad.Show();
    }
    /// <summary>
    /// Entry point for refreshing this control; it reloads cardata first and ends with FreshModule,
    /// so the tiles always match the car just read.
    /// </summary>
    public override void Fresh()
    {
        //设置按钮上
        cardata = Main.GetSingle().carselect.cars[Main.GetSingle().carselect.nowIndex].cardata;
        CarSelectSprite nowcar = Main.GetSingle().carselect.cars[Main.GetSingle().carselect.nowIndex];

        // Levels outside 0 to 2 match no case and leave both the button image and the car's wheel
        // unchanged.
        switch (cardata.nowwheelLevel)
        {
            case 0: SetImage(nowcar.wheels[0].Collection, "wheel1", 3); nowcar.SetWheel("wheel1"); break;
            case 1: SetImage(nowcar.wheels[0].Collection, "wheel2", 3); nowcar.SetWheel("wheel2"); break;
            case 2: SetImage(nowcar.wheels[0].Collection, "wheel3", 3); nowcar.SetWheel("wheel3"); break;

        }



        // The price shown is that of the next locked level after level 0: level 1 if locked,
        // otherwise level 2, otherwise "Full".
        if (!cardata.wheelLevelUnlock[1])
        {
            SetMoneyText("$" + Main.ReturnMoneytxt(cardata.wheelLevelMoney[1]));
        }
        else if (!cardata.wheelLevelUnlock[2])
        {
            SetMoneyText("$" + Main.ReturnMoneytxt(cardata.wheelLevelMoney[2]));
        }
        else
        {
            SetMoneyText("Full");
        }

        SetLevel(cardata.nowwheelLevel);

        // Resets the background before FreshModule, which may light it again through SetBgLight.
        SetBgNormal();

        FreshModule();
    }

}
