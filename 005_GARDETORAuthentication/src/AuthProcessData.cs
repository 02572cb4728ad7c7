/*
 * Mutable state of a single authentication run: the current account, the enter info, change flags
 * that only this assembly may set, and the account controller in use.
 */
using System;
using GARDETOR.Authentication.Info;
using GARDETOR.Authentication.AccountController;

namespace GARDETOR.Authentication
{
    public class AuthProcessData
    {
        private EnterInfo currentEnterInfo;

        public event Action<EnterInfo> EnterInfoUpdated;

        public AccountInfo Account { get; set; }

        public EnterInfo CurrentEnterInfo
        {
            get { return currentEnterInfo; }
            // Every assignment raises EnterInfoUpdated with the new value, including null or a
            // value equal to the old one.
            set { currentEnterInfo = value; OnEnterDataUpdated(); }
        }

        public bool AccountChanged { get; internal set; }
        public bool AttachingGuestToAccount { get; internal set; }
        public bool UserChanged { get; internal set; }

        void OnEnterDataUpdated()
        {
            if (EnterInfoUpdated != null) EnterInfoUpdated.Invoke(currentEnterInfo);
        }

        internal AccountControllerBase AccountController { get; set; }
    }
}
