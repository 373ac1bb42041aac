/*
 * Hosts the foodstuff purchase screen and connects its five layers. Init assigns each layer's
 * static instance from the child components and initialises them in a fixed order. UpdateContents
 * rebuilds the menu list and then the bottom strip. Each frame it hides the nutrition graph while
 * a message, alert or buy box is open. A game-group item-buy response updates the coin/cash
 * display and the material slots.
 */
using UnityEngine;

public class ShopFoodStuffItemBuyUI : UI
{
    public override void Init()
    {
        base.Init();

        // Each instance is assigned here before its Init, so layers can reach one another as soon
        // as they are initialised.
        ShopFoodMenuLayer.ins = GetComponentInChildren<ShopFoodMenuLayer>();
        ShopFoodMenuLayer.ins.Init();

        ShopFoodMaterialLayer.ins = GetComponentInChildren<ShopFoodMaterialLayer>();
        ShopFoodMaterialLayer.ins.Init();

        ShopFoodDetailLayer.ins = GetComponentInChildren<ShopFoodDetailLayer>();
        ShopFoodDetailLayer.ins.Init();

        ShopFoodGraphLayer.ins = GetComponentInChildren<ShopFoodGraphLayer>();
        ShopFoodGraphLayer.ins.Init();

        ShopFoodDownLayer.ins = GetComponentInChildren<ShopFoodDownLayer>();
        ShopFoodDownLayer.ins.Init();
    }

    public override void ResetContents()
    {
        ShopFoodMenuLayer.ins.ResetContents(); // Reset
    }

    public override void UpdateContents()
    {
        base.UpdateContents();

        ShopFoodMenuLayer.ins.UpdateContents();
        ShopFoodDownLayer.ins.UpdateContents();
    }

    protected override void OnUpdate(float dt)
    {
        if (UiMgr.ins.IsVisible(eUI.MsgBoxUI) || 
            UiMgr.ins.IsVisible(eUI.AlertMsgBoxUI) || 
            UiMgr.ins.IsVisible(eUI.BuyBoxUI)
            )
        {
            // The graph is hidden while any of these popups is visible and shown again once all of
            // them are closed.
            ShopFoodGraphLayer.ins.SetVisibleNutriGraph(false);
        }
        else
        {
            ShopFoodGraphLayer.ins.SetVisibleNutriGraph(true);
        }

    }

    public override void OnFinishLandatixAd()
    {
        // 구매버튼 비활성 풀어 준다.
        ShopFoodDownLayer.ins.EnableBuyButton(true);
    }

    public override void OnClick(GameObject over)
    {
    }

    public override void OnRecv(byte bGroup, byte bMsg, protocol pRes)
    {
        // Responses from other groups, or arriving while the screen is inactive, are ignored.
        if (bGroup != (byte)define.eGroup.GAME)
            return;

        if (!gameObject.activeInHierarchy)
            return;
        
        switch (bMsg)
        {
        case prot.ru.game.PROT_RES_ITEM_BUY:
            {
                ShopFoodDownLayer.ins.RefreshLeftCoinCash();
                // Rebuilds the material slots while keeping the current selection, so owned counts
                // and the buy state reflect the purchase.
                ShopFoodMaterialLayer.ins.OnChangeCurMenu(true);
            }
            break;


        }
    }

    protected override void OnVisible(bool Is)
    {
        if (Is)
        {
        }
    }


}
