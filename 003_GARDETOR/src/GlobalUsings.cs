// Records that their serializers place in a namespace but that callers elsewhere name without one.
global using ChatDataVO = GARDETOR.GOB.Codegen.ChatDataVO;
global using Maps = GARDETOR.GOB.Codegen.Maps;
global using MoneyTypes = GARDETOR.GOB.Codegen.MoneyTypes;
global using News = GARDETOR.GOB.Codegen.News;
global using OfferRewards = GARDETOR.GOB.Codegen.OfferRewards;
global using PartyMember = GARDETOR.GOB.Codegen.PartyMember;
global using ClanMember = GARDETOR.GOB.ClanMember;
global using TutorialNodes = GARDETOR.GOB.TutorialNodes;
global using TutorialNodeTips = GARDETOR.GOB.TutorialNodeTips;
global using RollGroups = GARDETOR.Profile.Descriptors.RollGroups;
global using SaleBundles = GARDETOR.Profile.SaleBundles.SaleBundles;
