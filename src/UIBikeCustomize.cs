/*
 * Drives the bike shop screen. Activate loads every GSBike prefab under the Resources "Bikes"
 * folder, sorts them by price, and positions the carousel on the app's current bike and paint.
 * NextBike, PrevBike and UIBikeView clicks all route through BikeSelected, which resets the paint
 * when the bike changes, broadcasts a BikeChanged message with the paint object's name, reprices
 * and rebuilds the paint grid. selectedPaint, _bikes and _currentBike are shared by every method,
 * so Activate must run before any of them. Apply charges the combined cost of an unpurchased bike
 * and an unbought paint, then stores the chosen name in GSApp.Bike.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIBikeCustomize : MonoBehaviour
{
    /// <summary>
    /// Set from outside; when true, a finished Apply shows the levels panel instead of the back
    /// panel, and both Apply and Back reset it to false.
    /// </summary>
    [HideInInspector]
    public bool OpenFromPackageSelect;
    public UIBikeView BikeViewSource;
    /// <summary>
    /// Template cloned once for each paint in LoadPaints.
    /// </summary>
    public UIBikePaintCustomizeView PaintViewSource;
    
    public UIGrid BikeGrid;
    /// <summary>
    /// Parent of the cloned paint views; LoadPaints and OnClose empty it.
    /// </summary>
    public UIGrid BikePaintGrid;

    public UILabel moneysLabel;
    public UILabel price;

    /// <summary>
    /// updatePrice shows one of buy and apply when a bike and paint are known (buy while something
    /// is owed) and hides both otherwise.
    /// </summary>
    public UIButton buy;
    public UIButton apply;

    [SerializeField]
    private UILabel _title;

    /// <summary>
    /// setCurrentBike hides the previous and next buttons at the two ends of the sorted list.
    /// </summary>
    [SerializeField]
    private UIButton _prevBikeButton;
    [SerializeField]
    private UIButton _nextBikeButton;


    public GameObject back;
    public UILabel PowerLabel;
    public UILabel JumpLabel;

    /// <summary>
    /// Last bike passed to BikeSelected; while it is null the next BikeSelected keeps the current
    /// paint.
    /// </summary>
    private GSBike selectedBike;
    private GSBikePaint selectedPaint;

    /// <summary>
    /// Rebuilt by updatePrice as the unpaid bike price plus the unbought paint price; Apply charges
    /// exactly this value, so updatePrice must run after every selection change, as BikeSelected
    /// and PaintSelected do.
    /// </summary>
    private int totalPrice;// price of chosen bikes

    private bool isFirstOpenShop = true;

    /// <summary>
    /// All GSBike prefabs in ascending price order; _currentBike indexes this array and
    /// setCurrentBike keeps it in range.
    /// </summary>
    private GSBike[] _bikes;
    private int _currentBike;
    
	void Activate ()
	{
        // DestroyImmediate removes old bike views at once, so the UpdateView broadcast below
        // cannot reach them.
        foreach (UIBikeView bikeView in this.GetComponentsInChildren<UIBikeView>())
            GameObject.DestroyImmediate(bikeView.gameObject);

        var bikes = new List<GSBike>();
        // The as-cast gives null for assets that are not GameObjects; prefabs without a GSBike
        // component are skipped.
        foreach (UnityEngine.Object obj in Resources.LoadAll("Bikes"))
        {
            GameObject bikeGo = obj as GameObject;
            GSBike bike = bikeGo.GetComponent<GSBike>();
            if (bike)
            {
                bikes.Add(bike);
            }
        }

        // The sort fixes the order NextBike and PrevBike step through; prices 500, 0, 1200 become
        // 0, 500, 1200.
        bikes.Sort((x, y) => x.price.CompareTo(y.price));
        _bikes = bikes.ToArray();
        
        // The paint is set first because BikeSelected reads its name at once; while selectedBike
        // is null this paint is kept even if the bike changes.
        selectedPaint = GSApp.GetPaintSource();
        setCurrentBike(GSApp.GetBikeSource());

        isFirstOpenShop = true;
        updatePrice();
        // BroadcastMessage reaches UpdateView on this component and on every child, including each
        // UIBikeView.
        this.gameObject.BroadcastMessage("UpdateView");
        LoadPaints();
    }

    private void NextBike()
    {
        this.setCurrentBike(_currentBike + 1);
    }

    private void PrevBike()
    {
        this.setCurrentBike(_currentBike - 1);
    }

    private void setCurrentBike(GSBike bike)
    {
        // Array.IndexOf returns -1 for a bike not in the list, and the clamp turns that into index
        // 0, the cheapest bike.
        this.setCurrentBike(Array.IndexOf(_bikes, bike));
    }

    private void setCurrentBike(int bikeIndex)
    {
        // Stepping past either end stays put: with 4 bikes, index 5 becomes 3 and index -1 becomes
        // 0.
        _currentBike = Mathf.Clamp(bikeIndex, 0, _bikes.Length-1);
        _prevBikeButton.gameObject.SetActive(_currentBike > 0);
        _nextBikeButton.gameObject.SetActive(_currentBike < _bikes.Length - 1);
        if (isFirstOpenShop)
        {
            isFirstOpenShop = false;
        }
        // BikeSelected runs on every call, even when the clamped index did not move.
        BikeSelected(_bikes[_currentBike]);
    }
    
    void OnClose()
    {
        // Clearing the selection means the next BikeSelected keeps whatever Activate set instead of
        // falling back to a default paint.
        selectedPaint = null;
        selectedBike = null;

        // Destroy is deferred to the end of the frame, unlike the DestroyImmediate calls in
        // Activate and LoadPaints.
        foreach (UIBikeView bikeView in this.GetComponentsInChildren<UIBikeView>())
            GameObject.Destroy(bikeView.gameObject);
        foreach (UIBikePaintCustomizeView paintView in BikePaintGrid.GetComponentsInChildren<UIBikePaintCustomizeView>())
            GameObject.Destroy(paintView.gameObject);
        // Asks Unity to release assets that nothing refers to anymore.
        Resources.UnloadUnusedAssets();
        
    }
    
    /// <summary>
    /// Rebuilds the paint grid for the current bike's BikeType. Old views go immediately so
    /// Reposition lays out only the new clones, and each clone gets its paint, is parented to the
    /// grid and refreshes its own price, icon and lock state.
    /// </summary>
    void LoadPaints(){
        
        foreach (UIBikePaintCustomizeView paintView in BikePaintGrid.GetComponentsInChildren<UIBikePaintCustomizeView>())
            GameObject.DestroyImmediate(paintView.gameObject);
        
        List<GSBikePaint> paints = GSBikePaint.LoadPaints(_bikes[_currentBike].BikeType);
        
        foreach (GSBikePaint paint in paints){
            UIBikePaintCustomizeView paintView = ComponentUtils.Clone<UIBikePaintCustomizeView>(PaintViewSource);
            paintView.BikePaint = paint;
            paintView.transform.parent = BikePaintGrid.transform;
            
            // Setting transform.parent keeps the world transform, so the local position, rotation
            // and scale are reset to place the clone in grid space.
            paintView.transform.localPosition = Vector3.zero;
            paintView.transform.localRotation = Quaternion.identity;
            paintView.transform.localScale = Vector3.one;
            
            paintView.UpdateView();
        }
        
        BikePaintGrid.Reposition();
    }	
    	
	/// <summary>
	/// Reached by the UpdateView broadcast and by BikeSelected; shows the balance and the current
	/// bike's stats and marks in yellow the UIBikeView whose item is the current bike.
	/// </summary>
	void UpdateView () 
	{
        GSBike bike = _bikes[_currentBike];
        moneysLabel.text = GSApp.Moneys.ToString();
        PowerLabel.text = bike.power.ToString();
        // The "#.#" format drops trailing zeros and a leading zero: 2.0 shows as "2", 0.5 as ".5",
        // and 0 as an empty string.
        JumpLabel.text = bike.jumpPower.ToString("#.#");
        foreach (UIBikeView bikeView in this.GetComponentsInChildren<UIBikeView>())
        {
            if (bikeView.item == bike)
            {
                bikeView.background.color = Color.yellow;
            }
            else
            {
                bikeView.background.color = Color.white;
            }
        }
	}

    void Back()
    {
        // Broadcasts the stored GSApp.Bike so listeners return to the committed bike instead of
        // the previewed paint.
        Messenger<string>.Invoke("BikeChanged", GSApp.Bike);
        OpenFromPackageSelect = false;
        UI.instance.ShowPanel(back);
    }

    void Apply()
    {
        // Payment is needed when either the bike or the paint is unowned; totalPrice holds their
        // combined unowned cost, e.g. an unpurchased 500 bike with a bought paint charges 500.
        GSBike bike = _bikes[_currentBike];
        if (bike)
        {
            if (!bike.Purchased || !selectedPaint.IsBought)
            {
                if (GSApp.Moneys >= totalPrice)
                {
                    // The stored name comes from BikeOrPaintedBike, so a paint that belongs to
                    // another bike is replaced by this bike's default paint name.
                    GSApp.Bike = BikeOrPaintedBike();
                    GSApp.Buy(totalPrice);
                    // Both the bike and the paint are marked owned, even when only one of them was
                    // charged.
                    bike.Purchased = true;
                    selectedPaint.IsBought = true;
                    if (OpenFromPackageSelect)
                    {
                        UI.instance.ShowPanel(UI.instance.levels);
                        OpenFromPackageSelect = false;
                    }
                    else
                    {
                        Back();
                    }
                }
                else
                {
                    // Not enough money: nothing is charged or stored, and the player is only
                    // offered the coin screen.
                    UI.instance.Quest(
                            Localizator.Get(LocalizatorStrings.GetMoreCoins),
                            Localizator.Get(LocalizatorStrings.BikeMoreCoins),
                            delegate(bool res)
                            {
                                if (res)
                                {
                                    UI.instance.GetMoreCoins();
                                }
                            }, false);
                }
            }
            else
            {
                // Everything is already owned, so only the chosen name is stored before the same
                // navigation as after a purchase.
                GSApp.Bike = BikeOrPaintedBike();
                if (OpenFromPackageSelect)
                {
                    OpenFromPackageSelect = false;
                    UI.instance.ShowPanel(UI.instance.levels);
                }
                else
                {
                    Back();
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds totalPrice from zero. An unpurchased 500 bike with an unbought 100 paint shows
    /// "$600" and the buy button; with both owned, the label stays empty and apply is shown.
    /// </summary>
    void updatePrice()
    {
        price.text = string.Empty;
        totalPrice = 0;
        GSBike bike = _bikes[_currentBike];
        // Unity's bool conversion treats destroyed objects as false as well as null ones.
        if (bike && selectedPaint)
        {
            if (!bike.Purchased)
            {
                totalPrice += bike.price;

            }
            if (!selectedPaint.IsBought)
            {
                totalPrice += selectedPaint.Price;
            }
            if (totalPrice > 0)
            {
                price.text = "$" + totalPrice;
                apply.gameObject.SetActive(false);
                buy.gameObject.SetActive(true);
            }
            else
            {
                apply.gameObject.SetActive(true);
                buy.gameObject.SetActive(false);
            }
        }
        else
        {
            buy.gameObject.SetActive(false);
            apply.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shared entry point for the carousel and for UIBikeView clicks.
    /// </summary>
    public void BikeSelected(GSBike newBike)
    {
        _title.text = Localizator.Get(newBike.title);

        // The paint resets to the new bike's default only when switching away from a different,
        // already selected bike; selecting the same bike again keeps a custom paint.
        if (this.selectedBike != null && this.selectedBike != newBike)
        {
            selectedPaint = GSBikePaint.GetDefautlPaintForBike(newBike);
        }

        // Listeners identify the preview by the paint object's name, so selectedPaint must be set
        // before this point.
        Messenger<string>.Invoke("BikeChanged", this.selectedPaint.gameObject.name);
        selectedBike = newBike;
        updatePrice();
        UpdateView();
        LoadPaints();
    }
    /// <summary>
    /// A locked paint is never selected here. With a buyout price, a confirmed and affordable
    /// payment only unlocks the paint, which then has to be clicked again; without one, the unlock
    /// description is shown.
    /// </summary>
    public void PaintSelected(GSBikePaint bikePaint)
    {
        if (bikePaint.UnlockComponent && !bikePaint.UnlockComponent.Unlock.IsUnlocked)
        {
            if (bikePaint.UnlockComponent.BuyoutPrice > 0)
            {
                UI.instance.Quest(
                    Localizator.Get(LocalizatorStrings.Unlock),
                    string.Format(Localizator.Get(LocalizatorStrings.UnlockPayRequest), bikePaint.UnlockComponent.Unlock.GetDescription(), bikePaint.UnlockComponent.BuyoutPrice),
                    delegate(bool answer)
                    {
                        if (answer)
                        {
                            if (!GSApp.HaveEnoughMoney(bikePaint.UnlockComponent.BuyoutPrice))
                            {
                                UI.instance.Quest(
                                    Localizator.Get(LocalizatorStrings.GetMoreCoins),
                                    string.Format(Localizator.Get(LocalizatorStrings.UnlockMoreCoinsRequest), bikePaint.UnlockComponent.BuyoutPrice),
                                    delegate(bool res2)
                                    {
                                        if (res2)
                                        {
                                            UI.instance.GetMoreCoins();
                                        }
                                    }, false);
                            }
                            else
                            {
                                // Money is taken first, then the unlock is marked bought;
                                // selectedPaint does not change.
                                GSApp.Buy(bikePaint.UnlockComponent.BuyoutPrice);
                                bikePaint.UnlockComponent.Unlock.IsBought = true;
                            }
                        }
                    }, false);
            }
            else
            {
                UI.instance.Message(Localizator.Get(LocalizatorStrings.Locked), bikePaint.UnlockComponent.Unlock.GetDescription(), null);
            }
            return;
        }
        // Only a paint without a lock, or with an unlocked one, becomes the preview and reprices
        // the total.
        selectedPaint = bikePaint;

        Messenger<string>.Invoke("BikeChanged", this.selectedPaint.gameObject.name);
        updatePrice();
    }

    /// <summary>
    /// Splits the paint object's name at underscores and compares the first piece with the bike's
    /// object name: a paint named "A_Red" on bike "A" returns "A_Red"; otherwise the bike's default
    /// paint name is returned.
    /// </summary>
    string BikeOrPaintedBike()
    {
        GSBike bike = _bikes[_currentBike];
        string[] bikeNames = this.selectedPaint.gameObject.name.Split('_');
        return bikeNames[0] == bike.gameObject.name
                   ? this.selectedPaint.gameObject.name
                   : GSBikePaint.GetDefautlPaintNameForBike(bike);
    }

    void GetMoreCoins()
    {
        // Resets listeners to the stored bike before leaving for the coin screen.
        Messenger<string>.Invoke("BikeChanged", GSApp.Bike);
        UI.instance.GetMoreCoins();
    }
}
