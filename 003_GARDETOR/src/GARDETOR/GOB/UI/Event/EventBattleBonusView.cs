/*
 * Shows a battle bonus panel made of an expiry timer, three text badges and a picture, and hides
 * each child while its value is empty. Callers set the five properties. Each setter stores a
 * changed value and marks the view dirty, and Update pushes pending changes to the children at
 * most once per frame through UpdateContent. Start and RefreshView push the current values
 * unconditionally, so the first draw does not wait for a change.
 */
using UnityEngine;
using GARDETOR.ResourceSystem.Universal;

namespace GARDETOR.GOB.UI.Event
{
	public class EventBattleBonusView : MonoBehaviour
	{
		[SerializeField] private RemainingTimeView _expireTimer;
		[SerializeField] private UIBadgeWidget _topBadge;
		[SerializeField] private UIBadgeWidget _bottomBadge;
		[SerializeField] private UIBadgeWidget _activeBadge;
		[SerializeField] private UITextureFromAssets _mainTexture;
		
		/// <summary>
		/// Set by any setter that receives a new value and cleared after each push, so several
		/// property writes in one frame cost a single UpdateContent call.
		/// </summary>
		private bool _dirtyFlag;
		private double _expireTime;
		private string _topText;
		private string _bottomText;
		private string _activeText;
		private string _pictureAssetName;
		
		// ---------------------------------------------------------------
		// PUBLIC PROPERTIES
		// ---------------------------------------------------------------
		
		public double ExpireTime
		{
			get { return _expireTime; }
			set
			{
				// Writing the same value again, as every presenter refresh does, leaves the flag
				// as it is and causes no redraw; the string setters below compare by value, not by
				// reference.
				if(_expireTime != value)
				{
					_expireTime = value;
					_dirtyFlag = true;
				}
			}
		}
		
		public string TopText
		{
			get { return _topText; }
			set
			{
				if (_topText != value)
				{
					_topText = value;
					_dirtyFlag = true;
				}
			}
		}
		
		public string BottomText
		{
			get { return _bottomText; }
			set
			{
				if (_bottomText != value)
				{
					_bottomText = value;
					_dirtyFlag = true;
				}
			}
		}
		
		public string ActiveText
		{
			get { return _activeText; }
			set
			{
				if (_activeText != value)
				{
					_activeText = value;
					_dirtyFlag = true;
				}
			}
		}
		
		public string PictureAssetName
		{
			get { return _pictureAssetName; }
			set
			{
				if (_pictureAssetName != value)
				{
					_pictureAssetName = value;
					_dirtyFlag = true;
				}
			}
		}
		
		// ---------------------------------------------------------------
		// MONOBEHAVIOUR METHODS
		// ---------------------------------------------------------------
		
		protected void Start()
		{
			RefreshView();
		}

		protected void Update()
		{
			UpdateView();
		}
		
		// ---------------------------------------------------------------
		// PUBLIC METHODS
		// ---------------------------------------------------------------

		public void RefreshView()
		{
			// Pushes the values even when nothing changed and then clears the flag, so the next
			// Update does not repeat the same work.
			UpdateContent();
			_dirtyFlag = false;
		}
		
		public void UpdateView()
		{
			if(_dirtyFlag)
			{
				UpdateContent();
				_dirtyFlag = false;
			}
		}
		
		// ---------------------------------------------------------------
		// PRIVATE METHODS
		// ---------------------------------------------------------------

		private void UpdateContent()
		{
			// Null and empty strings both hide their badge or texture, and an expire time of 0 or
			// less hides the timer; the values are still passed to the hidden children below.
			_expireTimer.gameObject.SetActive(ExpireTime > 0);
			_topBadge.gameObject.SetActive(!string.IsNullOrEmpty(TopText));
			_bottomBadge.gameObject.SetActive(!string.IsNullOrEmpty(BottomText));
			_activeBadge.gameObject.SetActive(!string.IsNullOrEmpty(ActiveText));
			_mainTexture.gameObject.SetActive(!string.IsNullOrEmpty(PictureAssetName));
			
			_expireTimer.ExpireTime = ExpireTime;
			_topBadge.Text = TopText;
			_bottomBadge.Text = BottomText;
			_activeBadge.Text = ActiveText;
			_mainTexture.TextureAssetName = PictureAssetName;
		}
	}
}
