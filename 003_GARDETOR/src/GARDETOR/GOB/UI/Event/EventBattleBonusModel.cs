/*
 * Turns the current event decoration into a snapshot of the battle bonus state for the UI. A
 * caller sets ContentEventDecoration and then calls Refresh. Refresh looks up the user's event
 * record by the decoration's battle bonus event id. If a record is found, it takes the count from
 * a user attribute, the expire time from that record and the picture name from the decoration;
 * otherwise it resets all four values. The read-only values stay as they are until the next
 * Refresh.
 */
namespace GARDETOR.GOB.UI.Event
{
	public class EventBattleBonusModel
	{
		// ---------------------------------------------------------------
		// PUBLIC PROPERTIES
		// ---------------------------------------------------------------
		
		public EventDecorations ContentEventDecoration { get; set; }
		
		/// <summary>
		/// Set only by Refresh, to true exactly when a user event record was found; the other three
		/// values mean something only while this is true.
		/// </summary>
		public bool IsBattleBonusEventActive { get; private set; }
		public int BattleBonusNumber { get; private set; }
		public double ExpireTime { get; private set; }
		public string PictureAssetName { get; private set; }
		
		// ---------------------------------------------------------------
		// PUBLIC METHODS
		// ---------------------------------------------------------------
		
		public void Refresh()
		{
			UserEventData battleBonusUserEvent = GetBattleBonusUserEvent();
			if(battleBonusUserEvent != null)
			{
				IsBattleBonusEventActive = true;
				BattleBonusNumber = GetBattleBonusNumber();
				ExpireTime = battleBonusUserEvent.ExpireTime();
				PictureAssetName = GetPictureAssetName();
			}
			else
			{
				IsBattleBonusEventActive = false;
				BattleBonusNumber = 0;
				ExpireTime = 0;
				PictureAssetName = null;
			}
		}
		
		// ---------------------------------------------------------------
		// PRIVATE METHODS
		// ---------------------------------------------------------------
		
		private UserEventData GetBattleBonusUserEvent()
		{
			if(ContentEventDecoration == null)
			{
				return null;
			}
			
			int battleBonusEventId = ContentEventDecoration.battleBonusEvent;
			// An id of zero or below means the decoration names no battle bonus event, so no
			// storage lookup is made.
			if(battleBonusEventId <= 0)
			{
				return null;
			}
				
			return UserDataMap.Instance.userEventStorage.GetObjectByKey(battleBonusEventId);
		}
		
		private int GetBattleBonusNumber()
		{
			if(ContentEventDecoration == null)
			{
				return 0;
			}
			
			string battleBonusAttrName = ContentEventDecoration.battleBonusAttr;
			if(string.IsNullOrEmpty(battleBonusAttrName))
			{
				return 0;
			}
			
			// Reads the named attribute of the current user and passes 0 as the fallback argument.
			return UserStorage.Get.CurrentUser.GetAttributeOr(battleBonusAttrName, 0);
		}
		
		private string GetPictureAssetName()
		{
			if(ContentEventDecoration == null)
			{
				return null;
			}
			
			return ContentEventDecoration.battleBonusPictureAssetName;
		}
	}
}
