/*
 * A rating's rows, the user's place and own row.
 */
using System.Collections.Generic;

public class UserRatingsResponse
{
    public List<UserRatingsItem> data;
    public int place;
    public UserRatingsItem myRatingObject;
}
