/*
 * Keeps the sibling EventBattleBonusView in step with the battle bonus of the user's main event.
 * On Start it builds a model, draws once and subscribes to the global new-events and
 * user-attribute events, each of which reruns the same Refresh. OnDestroy removes both handlers.
 * Refresh first points the model at the main event's decoration and recomputes it. It then copies
 * the result into the view, or hides this whole object when no bonus is active.
 */
using PrideRen.EventModel;
using UnityEngine;

namespace GARDETOR.GOB.UI.Event
{
	[RequireComponent(typeof(EventBattleBonusView))]
	public class MainEventBattleBonusPresenter : MonoBehaviour
	{
		private EventBattleBonusView _view;
		private EventBattleBonusModel _model;
		
		// ---------------------------------------------------------------
		// MONOBEHAVIOUR METHODS
		// ---------------------------------------------------------------
		
		protected void Start()
		{
			_view = GetComponent<EventBattleBonusView>();
			_model = new EventBattleBonusModel();
			
			// Draws once before subscribing, so the panel is correct before any global event
			// arrives.
			Refresh();
			GlobalEvents.GetEvent<UpdateNewEvents>().Subscribe(GlobalEvents_UpdateNewEvents);
			GlobalEvents.GetEvent<UpdateUserAttrEvent>().Subscribe(GlobalEvents_UpdateUserAttrsEvent);
		}
		
		private void OnDestroy()
		{
			GlobalEvents.GetEvent<UpdateNewEvents>().Unsubscribe(GlobalEvents_UpdateNewEvents);
			GlobalEvents.GetEvent<UpdateUserAttrEvent>().Unsubscribe(GlobalEvents_UpdateUserAttrsEvent);
		}
		
		// ---------------------------------------------------------------
		// EVENT HANDLERS
		// ---------------------------------------------------------------
		
		private void GlobalEvents_UpdateNewEvents()
		{
			Refresh();
		}
		
		private void GlobalEvents_UpdateUserAttrsEvent(UserData userData)
		{
			Refresh();
		}
		
		// ---------------------------------------------------------------
		// PRIVATE METHODS
		// ---------------------------------------------------------------
		
		private void Refresh()
		{
			RefreshModel();
			RefreshView();
		}
		
		private void RefreshModel()
		{
			_model.ContentEventDecoration = GetMainEventDecoration();
			_model.Refresh();
		}

		private void RefreshView()
		{
			// Deactivating the object stops its Update, but it does not trigger OnDestroy, so the
			// handlers stay subscribed and a later refresh can turn the object back on.
			if(_model.IsBattleBonusEventActive)
			{
				gameObject.SetActive(true);
				_view.PictureAssetName = _model.PictureAssetName;
				
				// set bottom badge always
				_view.BottomText = Lang.Text("window.event.info.battlebonus.title");
				
				int battleBonusNumber = _model.BattleBonusNumber;
				// A positive count means the bonus is earned. For 3, the top badge shows the text
				// formatted with 3 and the active badge appears, while the expire time of 0 hides
				// the timer. For 0, the timer shows the event's expire time and both badges are
				// cleared.
				if (battleBonusNumber > 0)
				{
					// if condition is fullfilled
					_view.ExpireTime = 0.0;
					_view.TopText = Lang.Format("window.event.info.battlebonus.number", battleBonusNumber);
					_view.ActiveText = Lang.Text("window.event.info.battlebonus.active");
				}
				else
				{
					// if condition is not fullfilled, active
					_view.ExpireTime = _model.ExpireTime;
					_view.TopText = null;
					_view.ActiveText = null;
				}
			}
			else
			{
				// no active battle bonus event
				gameObject.SetActive(false);
			}
		}
		
		protected EventDecorations GetMainEventDecoration()
		{
			// A missing main event or missing event content yields null, which the model turns
			// into an inactive bonus.
			UserEventData mainEvent = GameEventsController.Get.GetUserMainEvent();
			if (mainEvent != null)
			{
				Events content = mainEvent.GetEvent();
				if (content != null)
				{
					return content.Decoration;
				}
			}
			return null;
		}
	}
}
