/*
 * Base for a tab's content panel: SetVisible records the state, then plays the visible or hidden
 * animation state if an animation controller exists, otherwise toggles the root widget directly.
 */
using UnityEngine;

namespace GARDETOR.GOB.UI
{
    [RequireComponent(typeof(UIWidget))]
    public abstract class TabContent : MonoBehaviour
    {
        [SerializeField]
        protected UIWidget _root;

        [SerializeField]
        protected UIAnimationController _animationController;

        public bool IsVisible { get; set; }

        protected void Awake()
        {
            // A controller set in the inspector is kept; otherwise one on the same object is
            // looked up, and the field may stay null.
            if (_animationController == null)
            {
                _animationController = GetComponent<UIAnimationController>();
            }
        }

        public abstract void Init();

        public abstract void Deinit();

        public virtual void SetVisible(bool visible)
        {
            IsVisible = visible;
            if (_animationController != null)
            {
                UIAnimationState.UIAnimationStates state =
                    visible ? UIAnimationState.UIAnimationStates.visible : UIAnimationState.UIAnimationStates.hidden;
                _animationController.PlayState(state);
            }
            else
            {
                UIHelpers.SetVisible(_root, visible);
            }
        }
    }
}
