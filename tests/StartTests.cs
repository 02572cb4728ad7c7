/*
 * Checks that StartedGame leaves a valid signed-in user with content and user data loaded,
 * template 101 held as user item 1 and task 501 loaded but unfinished.
 */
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
            Assert.Equal("1", UserDataMap.Instance.userItemsStorage.itemTplIdIndex.Search(101).id);
            UserTaskData task = UserDataMap.Instance.userTaskStorage.GetObjectByKey(501);
            Assert.Equal(("Win a fight", false), (task.UserTask.title, task.IsFinished));
        }
    }
}
