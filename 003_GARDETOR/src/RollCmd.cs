/*
 * Sends a roll command for a tile position. On reply it reads the items under the answer's nested
 * "items" arrays into item-and-amount pairs and passes them, with the position, to the success
 * callback. Failures go straight to onFailure.
 */
using System;
using System.Collections.Generic;

using PrideRen.Data.Commands;

using evbenia.collections.generic;

using Interlace.Amf;

public class RollCmd : BaseCommand {
	public int position;
	public string cmd = "roll";

	//+ Constructor
	private RollCmd (int position) {
		this.position = position;
	}

	//——————————————————————————————————————————————————————————————————————————————————————————————
	public static void PrepareAndSend(int position, Action<int, List<Pair<MetaItem, int>>> onSuccess = null, Action<string> onFailure = null) {
		var command = new RollCmd(position).Send(false);

		command.PrepareAndSend(() => {
			var rollItems = new List<Pair<MetaItem, int>>();
			var container = command.AnswerData;

			//- Request is an wrapper... for penetrate amf always has no prefix
			if (container != null && container["items"] != null) {
				var structure = container["items"] as AmfArray;

				if (structure != null) {
					var items = structure["items"] as AmfArray;

					if (items != null) {
						foreach (var entry in items.AssociativeElements) {
							var key = Convert.ToInt32(entry.Key);
							var value = (int)entry.Value;

							var pair = new Pair<MetaItem, int>();
							// Each key is converted to an int item id and looked up in item
							// storage.
							pair.first = new MetaItem(ContentMap.Get.itemsStorage.GetObjectByKey(key));
							pair.second = value;

							rollItems.Add(pair);
						}	
					}
				}
			}
			
			//- Missing item condition checked in calling model
			ElmenexHelpers.SafeAction(() => {
				if (onSuccess != null) {
					onSuccess(position, rollItems);
				}
			}, false);
		}, onFailure);
	}
	//——————————————————————————————————————————————————————————————————————————————————————————————
}
