using System;

using JetBrains.Annotations;

namespace GARDETOR.GOB {
    /// <summary>
    /// items is only ever assigned a non-empty list by TryGetDropInfo.
    /// </summary>
    public sealed class ChestDropInfo {
        public System.Collections.Generic.List<ChestDropInfoItem> items;
    }

    public static class ChestDropExtensions {
        /// <param name="value"> [NOT NULL] The object to be expanded. </param>
        /// <param name="chestDropInfo"> [NULL] Null (inline value) signifies "Empty". </param>
        public static bool TryGetDropInfo([NotNull] this LobbyAdverts value, out ChestDropInfo chestDropInfo) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }

            // Note: There are several layers of checks here because the data is "loose" and in theory nothing can be expected to be there.
            if (value.paymentPositionId > 0) {
                ContentMap content = ContentMap.Instance;
                PaymentPositions paymentPosition;
                if (content.paymentPositions.TryGetObjectByKey(value.paymentPositionId, out paymentPosition) && paymentPosition.itemIds != null) {
                    // Only the keys are read; the dictionary values play no part in choosing the
                    // chest.
                    foreach (int chestDecorationId in paymentPosition.itemIds.Keys) {
                        ChestDecorations chestDecoration;
                        // Ids of zero or below are skipped without a lookup, as are ids missing
                        // from chestDecorations.
                        if (chestDecorationId > 0 && content.chestDecorations.TryGetObjectByKey(chestDecorationId, out chestDecoration)) {
                            // The first chest in itemIds key order that yields at least one item
                            // wins; later chests are not examined, so the result depends on the
                            // dictionary's enumeration order.
                            if (chestDecoration.TryGetDropInfo(out chestDropInfo)) {
                                return true;
                            }
                        }
                    }
                }
            }

            // None fit requirements.
            chestDropInfo = null;
            return false;
        }

        /// <param name="value"> [NOT NULL] The object to be expanded. </param>
        /// <param name="chestDropInfo"> [NULL] Null (inline value) signifies "Empty". </param>
        public static bool TryGetDropInfo([NotNull] this ChestDecorations value, out ChestDropInfo chestDropInfo) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }

            if (value.contentDropInfo != null && value.contentDropInfo.Count > 0) {
                ContentMap content = ContentMap.Instance;
                // Sized to the entry count, its upper bound, since unresolved ids are dropped.
                var info = new System.Collections.Generic.List<ChestDropInfoItem>(value.contentDropInfo.Count);
                foreach (System.Collections.Generic.KeyValuePair<int, string> pair in value.contentDropInfo) {
                    int contentId = pair.Key;
                    string text = pair.Value;
                    ChestContentItems item;
                    if (contentId > 0 && content.chestContentItems.TryGetObjectByKey(contentId, out item)) {
                        info.Add(new ChestDropInfoItem {
                            item = item,
                            info = text,
                        });
                    }
                }
                // A chest whose entries all fail the id or lookup checks counts as empty: false
                // with a null result, never a ChestDropInfo with an empty list.
                if (info.Count > 0) {
                    chestDropInfo = new ChestDropInfo {
                        items = info,
                    };
                    return true;
                }
            }
            chestDropInfo = null;
            return false;
        }
    }
}
