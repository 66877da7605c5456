/*
 * Game data handler over the shared storage manager. It forwards server updates to VPokerApp and
 * reads the scrapbook and specials models under VPokerApp's keys. It also formats the currency
 * summary and picks a support address by variant and spend.
 */
using UnityEngine;
using pririto.storage;
using pririto.plugins;

namespace pririto.vpoker 
{
    public class VPokerDataHandler : DefaultDataHandler
    {
        public VPokerDataHandler(StorageManager manager)
            : base(manager, null)
        {
            // Sets the game name through App.DataHandler, using the same text for both variants.
            App.DataHandler.SetGameName("Video Poker");
        }

        public override void OnServerUpdatedData()
        {
            VPokerApp.OnServerUpdatedData();
        }

        public ScrapbooksModel getScrapbooks()
        {
            return (ScrapbooksModel)manager.getData(VPokerApp.SCRAPBOOKS);
        }

        public SpecialsModel getSpecials()
        {
            return (SpecialsModel)manager.getData(VPokerApp.SPECIALS);
        }

        public override string getPlayerVirtualCurrencies()
        {
            // For example, 500 credits and 3 keys give "C=500 K=3".
            return "C=" + getPlayer().credits + " K=" + getPlayer().keys;
        }

        public string getSupportEmailAddress()
        {
            // Spending at or above WHALE_AMOUNT selects a VIP address: from knobs for VideoPoker,
            // a fixed one otherwise. Below that amount, a platform prefix is joined to
            // SUPPORT_EMAIL.
            if (VPokerApp.getGame() == VPokerApp.GameNames.VideoPoker)
            {
                if (getPlayer().TotalPurchase >= VPokerApp.WHALE_AMOUNT)
                {
                    return getKnobs().getVipEmailAddress();
                }
                return getEmailPrefixByPlatform() + VPokerApp.SUPPORT_EMAIL;
            }
            
            if (getPlayer().TotalPurchase >= VPokerApp.WHALE_AMOUNT)
            {
                return "vip-email@games.example";
            }
            return getVpokerBluePrefixByPlatform() + VPokerApp.SUPPORT_EMAIL;
        }

        public string getVpokerBluePrefixByPlatform()
        {
            return "vpba";
        }
    }
}
