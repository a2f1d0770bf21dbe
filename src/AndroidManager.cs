using UnityEngine;

/// <summary>
/// On the object "IosManager": asks the store to sell the shop's paid items, by the ids in
/// ShopUIManager.iosGoodsId, and hands the answer to the shop.
/// </summary>
public class AndroidManager : MonoBehaviour
{
    //礼包6
    public void OnItem1()
    {
        if (Buy(0))
        {
            ShopUIManager.instance.buyLibao6Success();
        }
        else
        {
            ShopUIManager.instance.buyLibao6Failed();
        }
    }

    //礼包18
    public void OnItem2()
    {
        if (Buy(1))
        {
            ShopUIManager.instance.buyLibao18Success();
        }
        else
        {
            ShopUIManager.instance.buyLibao18Failed();
        }
    }

    //付费球
    public void OnItem3()
    {
        if (Buy(2))
        {
            ShopUIManager.instance.buyMoneySuccess();
        }
        else
        {
            ShopUIManager.instance.buyMoneyFailed();
        }
    }

    //金币
    public void OnItem4()
    {
        BuyGold(3);
    }

    public void OnItem5()
    {
        BuyGold(4);
    }

    public void OnItem6()
    {
        BuyGold(5);
    }

    public void OnItem7()
    {
        BuyGold(6);
    }

    private void BuyGold(int index)
    {
        if (Buy(index))
        {
            ShopUIManager.instance.buyGoldSuccess();
        }
        else
        {
            ShopUIManager.instance.buyGoldFailed();
        }
    }

    private bool Buy(int index)
    {
        return AndroidStore.Buy(ShopUIManager.instance.iosGoodsId[index]);
    }
}
