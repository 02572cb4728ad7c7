/*
 * Checks that bundle 1's daily limit, once used up, outlasts a sign-out and sign-in only after
 * Save, and that ResetAndSave restores it. SignOutAndIn publishes the logout event and then the
 * user-loaded event.
 */
using System.Linq;
using PrideRen.EventModel;
using Xunit;

public class SaleBundlesTests
{
    public SaleBundlesTests()
    {
        UnityEngine.Engine.Reset();
    }

    private static bool Active()
    {
        return SaleBundlesController.Get.GetActiveBundles().Any(bundle => bundle.id == 1);
    }

    private static void SignOutAndIn()
    {
        GlobalEvents.GetEvent<LogoutEvent>().Publish();
        GlobalEvents.GetEvent<UserInfoLoadedEvent>().Publish();
    }

    [Fact]
    public void UsedUpDailyLimitIsSavedUntilReset()
    {
        using (new StartedGame())
        {
            var bundles = SaleBundlesController.Get;
            bundles.ResetAndSave();
            // After a reset the bundle stays active after one use and ends after the second.
            bundles.ReduceBundleLimit(1);
            Assert.True(Active());
            bundles.ReduceBundleLimit(1);
            Assert.False(Active());

            bundles.Save();
            SignOutAndIn();
            Assert.False(Active());

            // Resetting and signing in again brings the bundle back.
            bundles.ResetAndSave();
            SignOutAndIn();
            Assert.True(Active());
        }
    }
}
