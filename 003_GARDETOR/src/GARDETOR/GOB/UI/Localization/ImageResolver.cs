/*
 * Shows the logo variant matching the system locale on a UI texture. Variant Lang strings are
 * parsed into locales, LocaleUtility picks a match, and the variant with that exact string and an
 * image is used. When no match is found, an error is logged and defaultImage is used.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using evbenia.Helpers.Localization;

namespace GARDETOR.GOB.UI.Localization
{
	[System.Serializable]
	public class ImageResolver : MonoBehaviour
	{

		[System.Serializable]
		public struct ImageVariant
		{
			public string Lang;
			public Texture2D Image;
		}

		public UITexture targetTexture;
		public Texture2D defaultImage;
		public List<ImageVariant> LogoVariants;

		bool unloaded;

		/// <summary>
		/// Empty or imageless variants are logged and skipped, and unparsable Lang strings are
		/// dropped silently.
		/// </summary>
		private List<Locale> GetLocales()
		{
			List<Locale> ret = new List<Locale>();
			foreach (ImageResolver.ImageVariant variant in LogoVariants)
			{
				if (string.IsNullOrEmpty(variant.Lang) || variant.Image == null)
				{
					Logs.AddFormat($"ImageResolver has an invalid variant", LoggerLevel.ERROR);
					continue;
				}

				Locale locale;

				if (Locale.TryParse(variant.Lang, out locale))
				{
					ret.Add(locale);
				}
			}

			return ret;
		}

		private Texture2D GetImageForLang(string lang)
		{
			if (object.ReferenceEquals(lang, null))
			{
				return null;
			}

			if (object.ReferenceEquals(LogoVariants, null))
			{
				return null;
			}

			// The match is case-sensitive, and variants with a null Image are passed over in
			// favour of later duplicates.
			for (int i = 0, count = LogoVariants.Count; i < count; ++i)
			{
				if (!string.Equals(lang, LogoVariants[i].Lang))
				{
					continue;
				}

				if (LogoVariants[i].Image != null)
				{
					return LogoVariants[i].Image;
				}
			}

			return null;
		}

		private Texture2D ResolveImage(Locale locale)
		{
			List<Locale> supportedLocales = GetLocales();
			Locale resolvedLocale;

			if (LocaleUtility.TryResolve(locale, supportedLocales, out resolvedLocale))
			{
				// If no variant's Lang equals Raw exactly, this yields null, not defaultImage.
				return GetImageForLang(resolvedLocale.Raw);
			}

			Logs.AddFormat("ImageResolver cannot find image for locale '{0}'", LoggerLevel.ERROR, locale);

			return defaultImage;
		}

		public void ResolveImage()
		{
			targetTexture.mainTexture = ResolveImage(SystemInfoHelper.SystemLocale);
		}

		public void Clear()
		{
			targetTexture.mainTexture = null;
		}

		public void Unload()
		{
			// Makes repeat calls, such as Unload followed by OnDestroy, do nothing.
			if (unloaded)
			{
				return;
			}

			unloaded = true;

			Clear();

			LogoVariants.Clear();

			// Dropping the references first lets this sweep release the variant textures.
			Resources.UnloadUnusedAssets();
		}

		void OnDestroy()
		{
			Unload();
		}
	}
}
