using PrideRen.EventModel;

/// <summary>
/// An arsenal item was chosen; true when the choice was a reset.
/// </summary>
public class CustomizableItemChosenEvent : CompositeEvent<bool> {}

/// <summary>
/// The lobby hero shows the item (null for what is worn).
/// </summary>
public class LobbyHeroPreviewItemEvent : CompositeEvent<MetaItem> {}

/// <summary>
/// The lobby hero's weapon shows the skin (null for its own).
/// </summary>
public class LobbyHeroPreviewWeaponSkinEvent : CompositeEvent<ItemSkins> {}
