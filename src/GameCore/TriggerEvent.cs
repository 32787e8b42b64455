namespace GameCore
{
    /// <summary>
    /// The kinds of the FishingEvent table's rows: Type is an EventType and SubType one of the
    /// sub-type enums below, chosen by Type. The numbers are those of the table's Type and SubType
    /// columns (several callers ask FishingEventData for them by number: 3/3 the rank event, 4/1
    /// the digging game, 4/4 boat washing, 4/5 the potion game, 4/6 pinball, 5/1 the duel).
    /// </summary>
    public static class TriggerEvent
    {
        public enum EventType
        {
            Game = 1,
            GiftPopup = 2,
            Activity = 3,
            FishingGame = 4,
            PVP = 5,
            BossEvent = 6,
            MergeGame = 7,
        }

        /// <summary>Features that unlock (Game events).</summary>
        public enum GameSubType
        {
            UnlockCamp = 1,
            UnlockRodFish = 2,
            UnlockVip = 3,
            UnlockShop = 4,
            UnlockClub = 5,
            UnlockMap = 6,
            UnlockRod = 7,
            UnlockLeadboard = 8,
            UnlockShopTop = 9,
            UnlockAd = 10,
            UnlockFishingEvent = 11,
            UnlockClean = 12,
            UnlockMail = 13,
            UnlockBattlePass = 14,
            UnlockAdj = 15,
            UnlockJoinUsCard = 16,
            OpenAquarium = 17,
        }

        public enum GiftPopupSubType
        {
            UnlockDailySign = 1,
            PromotionProbability = 2,
        }

        public enum ActivitySubStype
        {
            CollectingTarget = 1,
            WheelOfFortune = 2,
            Rank = 3,
            NewUsersSignIn = 4,
            BattlePass = 5,
            EventPackage = 6,
            Album = 8,
            /// <summary>The sub-type that BlackFridayCouponData starts a coupon for.</summary>
            BlackFriday = 9,
        }

        public enum FishingGameSubType
        {
            DigGame = 1,
            DrillModeActivity = 2,
            EventPartner = 3,
            EventWashing = 4,
            EventPotion = 5,
            EventPinball = 6,
        }

        public enum PVPSubType
        {
            FindRival = 1,
        }

        public enum BossEventSubType
        {
            Pack1A2 = 1,
            ThanksGiving = 2,
        }
    }

    /// <summary>
    /// The home gift buttons' names for the FishingEvent kinds of their packs (HomeGiftBtnPanel):
    /// the 1A1 pack is an Activity event, the 1A2 pack the BossEvent Pack1A2 one.
    /// </summary>
    public enum EventType
    {
        Diamonds = TriggerEvent.EventType.Activity,
        UnlockRod = TriggerEvent.EventType.BossEvent,
    }

    public enum EventPackTimerTypes
    {
        BuyDiamond = TriggerEvent.EventType.Activity,
        Fishingrod = TriggerEvent.EventType.BossEvent,
    }

    public enum fishingRodRecord
    {
        UnlockNewRod = TriggerEvent.BossEventSubType.Pack1A2,
    }

    /// <summary>The fishing mini games by their FishingGame SubType (FishingEventData.GetEvent(int)).</summary>
    public enum EventFuncType
    {
        FishingYacht = TriggerEvent.FishingGameSubType.EventWashing,
    }

    /// <summary>
    /// The FishingEvent Type of the daily/weekly task event, whose SubType is an EFishingEvent
    /// (the number is not known from the callers: 8 follows the EventType numbers).
    /// </summary>
    public static class EventID
    {
        public const int FishingEventRV = 8;
    }

    /// <summary>Sub-types of the task event (EventID.FishingEventRV).</summary>
    public enum EFishingEvent
    {
        WeeklyTask = 1,
    }

    /// <summary>The merged mini games of a MergeGame event (its SubType).</summary>
    public enum MergeGameSubType
    {
        NewYearShootingRange = 1,
        NewYrearFishBreak = 2,
        NewYearFishCan = 3,
    }
}
