/*
 * Drives the rider customization screen. Activate finds the GSCharacter in the scene, plays the
 * lift animation forward and fills the grid with the Head group's parts. A part click goes to
 * ItemSelected, which handles locks or equips the part and then refreshes the price, group
 * highlights and checkboxes; GroupSelected swaps the grid contents. Prices come from the
 * character's equipped parts, and Apply pays for the unbought ones and stores the config in GSApp,
 * while Back and GetMoreCoins restore the stored config and drop unpaid changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICustomize: MonoBehaviour
{
    public UIPanel clip;
    public UIGrid grid;
    public UILabel moneysLabel;
    public UIRiderPartView viewSource;
   
    public UILabel price;
    public UIButton buy;
    public UIButton apply;
    public GameObject back;
    /// <summary>
    /// Group whose parts fill the grid; updateGroups highlights its tab.
    /// </summary>
    public GSRiderPart.Group activeGroup;
    
    private Animation BikeLift;
    
    /// <summary>
    /// Captured in Awake so each GroupSelected scrolls the clip panel back to its start.
    /// </summary>
    private Vector3 startPos;
    private Vector4 startClipping;
    
    private GSCharacter character;
    private UIRiderPartGroup[] groupViews;
    /// <summary>
    /// Views created by GroupSelected, kept so they can be destroyed on a group change or on close.
    /// </summary>
    private List<UIRiderPartView> currentPartsInGrid = new List<UIRiderPartView>();

    private bool isFirstOpenShop = true;
    
    void Awake(){
        startPos = clip.transform.localPosition;
        startClipping = clip.clipRange;
    }
    
	void Activate ()
    {
        character = (GSCharacter)FindObjectOfType(typeof(GSCharacter));
        groupViews = GetComponentsInChildren<UIRiderPartGroup>();	
        // Requires a UICustomizeLift in the scene; its clip is played at double speed.
        BikeLift = ((UICustomizeLift)FindObjectOfType(typeof(UICustomizeLift))).animation;
        AnimateLift(2);
        this.gameObject.BroadcastMessage("UpdateView");
        // The grid is filled after the broadcast, so the new part views are refreshed by
        // updateGroups instead.
        GroupSelected(GSRiderPart.Group.Head);
        isFirstOpenShop = true;
        updatePrice();
	}
    
    void OnClose(){
        // Plays the lift clip backwards, then destroys the grid views with deferred Destroy.
        AnimateLift(-2);
        
        // clear grid
        foreach (UIRiderPartView partView in currentPartsInGrid){
            Destroy(partView.gameObject);
        }
        
        currentPartsInGrid.Clear();
        Resources.UnloadUnusedAssets();
    }
    
    /// <summary>
    /// A positive speed plays "Take 001" forward. For a negative speed, a clip that has stopped is
    /// first moved to its end so reverse play starts from the top, while a clip still playing
    /// reverses from its current time.
    /// </summary>
    void AnimateLift(float speed){
        if (this.BikeLift != null)
        {
            AnimationState animationState = this.BikeLift.animation["Take 001"];
            animationState.speed = speed;
            if (speed < 0)
            {
                animationState.time = this.BikeLift.isPlaying ? animationState.time : animationState.length;
            }
            this.BikeLift.Play();
        }
    }
    
    void UpdateView () 
    {
        moneysLabel.text = GSApp.Moneys.ToString();
	}
    
    void ItemChanged(){
        // Re-broadcasts UpdateView to this object and all its children.
        this.gameObject.BroadcastMessage("UpdateView");
    }
    
    public void ItemSelected(GSRiderPart part){
        // Locked parts get the same pay-to-unlock prompt as bike paints; a successful buyout only
        // unlocks the part and does not equip it.
        if (part.UnlockComponent && !part.UnlockComponent.Unlock.IsUnlocked)
        {
            if (part.UnlockComponent.BuyoutPrice > 0)
            {
                UI.instance.Quest(Localizator.Get(LocalizatorStrings.Unlock),
                    string.Format(Localizator.Get(LocalizatorStrings.UnlockPayRequest), part.UnlockComponent.Unlock.GetDescription(), part.UnlockComponent.BuyoutPrice),
                    delegate(bool answer)
                    {
                        if (answer)
                        {
                            if (!GSApp.HaveEnoughMoney(part.UnlockComponent.BuyoutPrice))
                            {
                                UI.instance.Quest(Localizator.Get(LocalizatorStrings.GetMoreCoins),
                                        string.Format(Localizator.Get(LocalizatorStrings.UnlockMoreCoinsRequest), part.UnlockComponent.BuyoutPrice),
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
                                GSApp.Buy(part.UnlockComponent.BuyoutPrice);
                                part.UnlockComponent.Unlock.IsBought = true;
                            }
                        }
                    }, false);
            }
            else
            {
                UI.instance.Message(Localizator.Get(LocalizatorStrings.Locked), part.UnlockComponent.Unlock.GetDescription(), null);
            }
            return;
        }
        // Equipping changes the character's config, which the price and checkbox refresh below
        // read.
        character.AddPart(part);
        this.gameObject.BroadcastMessage("UpdateView");
        updatePrice();
        updateGroups();
        Resources.UnloadUnusedAssets();        
    }
    
    /// <summary>
    /// Shows "$sum" and the buy button while any equipped part is unbought, otherwise apply;
    /// unbought parts priced 100 and 250 show "$350".
    /// </summary>
    void updatePrice(){        
        int sum = calculateSum();
        if (sum > 0){    
            price.text = string.Format("${0}", sum);
            buy.gameObject.SetActive(true);
            apply.gameObject.SetActive(false);
        }
        else {
            price.text = string.Empty;
            buy.gameObject.SetActive(false);
            apply.gameObject.SetActive(true);
        }
    }
    
    public void GroupSelected(GSRiderPart.Group group){
        
        // clear grid
        foreach (UIRiderPartView partView in currentPartsInGrid){
             // DestroyImmediate is used so Reposition below lays out only the new views.
             DestroyImmediate(partView.gameObject);
        }
        
        currentPartsInGrid.Clear();
        Resources.UnloadUnusedAssets();
        
        activeGroup = group;
        List<GSRiderPart> parts = GSRiderPart.LoadParts(group);
        
        // create all the views
        foreach (GSRiderPart part in parts){
            UIRiderPartView partView = ComponentUtils.Clone<UIRiderPartView>(viewSource);
            partView.item = part;
            partView.transform.parent = grid.transform;
            partView.transform.localPosition = Vector3.zero;
            partView.transform.localRotation = Quaternion.identity;
            partView.transform.localScale = Vector3.one;
            currentPartsInGrid.Add(partView);
        }
        
        // Restores the clip panel's Awake position and clip range, scrolling the list back to the
        // start.
        clip.transform.localPosition = startPos;
        clip.clipRange = startClipping;
        grid.Reposition();
        if (isFirstOpenShop)
        {
            isFirstOpenShop = false;
        }
        updateGroups();
    }
    
    /// <summary>
    /// Marks the active group tab white and the others black, then ticks each part view whose
    /// object name occurs in the character's config string and refreshes it.
    /// </summary>
    private void updateGroups(){
        foreach (UIRiderPartGroup group in groupViews){
            if (group.group == activeGroup){
                group.splash.color = Color.white;
            }
            else{
                group.splash.color = Color.black;
            }
        }
        
        // update checkboxes
        string config = character.Config;
        foreach (UIRiderPartView partView in currentPartsInGrid){
            // Contains is a plain substring test against the whole config string.
            if (config.Contains(partView.item.gameObject.name)){
                partView.selected = true;
            }
            else {
                partView.selected = false;
            }
            partView.UpdateView();
        }
    }
    
    /// <summary>
    /// Adds the price of each equipped part's UI counterpart from GetUIPart that is not bought yet;
    /// ownership and price are read from that counterpart.
    /// </summary>
    private int calculateSum(){
        int sum = 0;
        foreach (GSRiderPart part in character.GetParts()){
            GSRiderPart packPart = part.GetUIPart();
            if (!packPart.IsBought){
                sum += packPart.price;
            }
        }
        return sum;
    }
    
    /// <summary>
    /// Three outcomes: with nothing owed the config is stored and the screen closes; an affordable
    /// sum marks the equipped parts bought, charges it, stores and broadcasts the config and
    /// closes; otherwise the character reverts and the coin screen opens.
    /// </summary>
    void Apply(){
        int sum = calculateSum();
        if (sum == 0){
            GSApp.Character = character.config;
            Back();
        }else if (sum <= GSApp.Moneys){
            foreach (GSRiderPart part in character.GetParts()){
                part.IsBought = true;
            }
            GSApp.Buy(sum);
            GSApp.Character = character.config;
            Messenger<string>.Invoke("CharacterConfigChanged", character.config);
            Back();
        }else{
            GetMoreCoins();
        }
    }
    
    void Back(){
        // Looks the character up again and resets it to the stored GSApp.Character, which drops
        // any unpaid preview.
        GSCharacter character = (GSCharacter)FindObjectOfType(typeof(GSCharacter));
        character.Config = GSApp.Character;
        UI.instance.ShowPanel(back);
    }
    
    void GetMoreCoins(){
        GSCharacter character = (GSCharacter)FindObjectOfType(typeof(GSCharacter));
        character.Config = GSApp.Character;
        UI.instance.GetMoreCoins();
    }
}
