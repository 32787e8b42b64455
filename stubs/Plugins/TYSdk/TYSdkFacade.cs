// Stand-in for tysdk (the publisher's account, store and attribution SDK): sign-in and store. Only a local guest account signs in; the store is unavailable and nothing is ever paid.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace tysdk
{
    public class LoginInfo
    {
        public bool isSuccess;
        public long userId;
        public string msg;

        public string StrUserId { get { return userId.ToString(); } }
    }

    public class SKUListInfo
    {
        public int code;
        public string msg;
        public List<SKUDetail> products = new List<SKUDetail>();
    }

    public class TYSdkFacade
    {
        public class AccountInfo
        {
            public long userId;
            public string userName;
            public string avatar;
            public EAccoutType channel;
            public List<EAccoutType> linkedAccout = new List<EAccoutType>();
        }

        public static TYSdkFacade Instance { get; } = new TYSdkFacade();

        /// <summary>The signed-in account, or null.</summary>
        public static AccountInfo TYAccountInfo { get; private set; }

        public static bool IsLoggedIn { get { return TYAccountInfo != null; } }

        // The guest account this device holds after its first guest sign-in (kept for the process).
        private static AccountInfo s_Guest;
        private static bool s_SignedOut;

        /// <summary>Signs in again with the device's saved account; fails when there is none.</summary>
        public Task<LoginInfo> LoginByToken()
        {
            if (s_Guest == null || s_SignedOut)
                return Task.FromResult(new LoginInfo { isSuccess = false, msg = "no saved account" });
            TYAccountInfo = s_Guest;
            return Task.FromResult(new LoginInfo { isSuccess = true, userId = s_Guest.userId });
        }

        /// <summary>Guest sign-in makes or reuses the local guest account; the social sign-ins are unavailable here.</summary>
        public Task<LoginInfo> Login(EAccoutType accountType)
        {
            if (accountType != EAccoutType.GUEST)
                return Task.FromResult(new LoginInfo { isSuccess = false, msg = accountType + " sign-in is not available" });
            if (s_Guest == null)
            {
                long id = BitConverter.ToInt64(Guid.NewGuid().ToByteArray(), 0) & long.MaxValue;
                s_Guest = new AccountInfo { userId = id, userName = "Guest", channel = EAccoutType.GUEST };
            }
            s_SignedOut = false;
            TYAccountInfo = s_Guest;
            return Task.FromResult(new LoginInfo { isSuccess = true, userId = s_Guest.userId });
        }

        /// <summary>Ends the session; the saved account signs in again by token.</summary>
        public void Logout()
        {
            TYAccountInfo = null;
        }

        /// <summary>Ends the session and forgets the saved account's token.</summary>
        public void Signout()
        {
            TYAccountInfo = null;
            s_SignedOut = true;
        }

        /// <summary>No social account can be linked here.</summary>
        public Task<bool> LinkAccount(EAccoutType accountType)
        {
            return Task.FromResult(false);
        }

        public Task<bool> LinkCheck(EAccoutType accountType)
        {
            return Task.FromResult(TYAccountInfo != null && TYAccountInfo.linkedAccout.Contains(accountType));
        }

        /// <summary>The store can't be reached here: the list fails with a nonzero code.</summary>
        public Task<SKUListInfo> GetSKUList()
        {
            return Task.FromResult(new SKUListInfo { code = -1, msg = "billing is not available" });
        }

        /// <summary>No purchase is made here: the payment always comes back unpaid.</summary>
        public Task<PaymentInfo> Pay(SKUDetail sku, int count, float usdPrice, JObject extra)
        {
            return Task.FromResult(new PaymentInfo
            {
                code = "-1",
                msg = "billing is not available",
                isSuccessFromSdk = false,
                productId = sku?.productId,
                count = count,
            });
        }
    }
}
