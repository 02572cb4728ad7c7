/*! 
 *  @class HalloKind
 *  @brief Kind of forms 
 */
public enum HalloKind
{
    /// <summary>
    /// Only General is pinned to 0. The rest follow as 1 to 4, so inserting a member shifts the
    /// later numbers.
    /// </summary>
    General = 0,        //!< general halloween form
	Quests,				//!< quests form
    Spinners,			//!< spinners form
    Ranking,            //!< top players form
    Rewards,            //!< best rewards form
}
