using Xunit;

public class StartTests
{
    [Fact]
    public void StartSignsInAndLoadsContentAndTheUsersData()
    {
        using (new StartedGame())
        {
            Assert.True(UserStorage.Get.CurrentUser.IsValidUser);
            Assert.NotEmpty(ContentMap.Instance.itemsStorage.GetObjects());
        }
    }
}
