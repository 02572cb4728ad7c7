/*
 * Lays out the fair's carousel. Allocate hides the template prefab. Each Reload destroys the
 * previous widgets, clones the prefab once per content into the grid, shows the content, selects
 * the target's widget and deselects the rest, then repositions the grid. The left blank space is
 * shown or hidden per reload, and ContainerList exposes the live widgets in content order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GARDETOR.GOB.UI.Spinner
{
    /// <summary>
    /// The fair's row of wheels and chests, one widget per content on a grid after a blank space on
    /// the left, with the target content selected.
    /// </summary>
    public class EventSpinnerCarousel : MonoBehaviour
    {
        [SerializeField]
        private UIGrid _grid;

        [SerializeField]
        private UIWidget _leftBlankSpace;

        [SerializeField]
        private SpinnerPreviewWidget _widgetPrefab;

        private readonly List<ScrollerContainerBase> _containers = new List<ScrollerContainerBase>();

        public List<ScrollerContainerBase> ContainerList
        {
            get { return _containers; }
        }

        public void Allocate()
        {
            // The prefab stays inactive as a template; each clone is activated in Reload.
            _widgetPrefab.gameObject.SetActive(false);
        }

        /// <summary>
        /// Destroys the widgets.
        /// </summary>
        public void Deallocate()
        {
            foreach (ScrollerContainerBase container in _containers)
            {
                Destroy(container.gameObject);
            }
            _containers.Clear();
        }

        public void Reload(List<IMetaContentData> contents, IMetaContentData target)
        {
            Reload(contents, target, true);
        }

        public void ReloadWithoutLeftBlankSpace(List<IMetaContentData> contents, IMetaContentData target)
        {
            Reload(contents, target, false);
        }

        private void Reload(List<IMetaContentData> contents, IMetaContentData target, bool leftBlankSpace)
        {
            // Destroys the earlier widgets first so repeated reloads do not stack.
            Deallocate();
            _leftBlankSpace.gameObject.SetActive(leftBlankSpace);
            foreach (IMetaContentData content in contents)
            {
                SpinnerPreviewWidget widget = Instantiate(_widgetPrefab, _grid.transform);
                widget.gameObject.SetActive(true);
                widget.Show(content);
                // Compared by reference, so only the very object passed as target is selected; a
                // null target selects none.
                if (content == target)
                {
                    widget.OnSelect();
                }
                else
                {
                    widget.OnDeselect();
                }
                _containers.Add(widget);
            }
            _grid.Reposition();
        }
    }
}
