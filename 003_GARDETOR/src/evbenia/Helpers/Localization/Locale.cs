/*
 * Models a locale as a required language subtag plus optional script and region subtags, each
 * checked only by its length and by whether it is ASCII letters or digits. Parse splits text on
 * hyphens or underscores and fills the subtags. It keeps the input text as Raw. Equality and
 * hashing compare the three subtags ignoring case and never look at Raw. TryParse wraps Parse and
 * logs format failures.
 */
using System;
using System.Text;

namespace evbenia.Helpers.Localization {
	/// <summary>
	/// Fields are readonly, so a Locale never changes after construction; Parse("en_US") and
	/// Parse("en-us") are equal even though their Raw values differ.
	/// </summary>
	public class Locale : IEquatable<Locale> {
		public readonly string Language;
		public readonly string Script;
		public readonly string Region;
		public readonly string Raw;

		/// <summary>
		/// Used only by Parse, which has already validated every subtag, so no checks are repeated
		/// here.
		/// </summary>
		private Locale(string languageTag, string scriptTag, string regionTag, string raw) {
			Language = languageTag;
			Script = scriptTag;
			Region = regionTag;
			Raw = raw;
		}

		/// <summary>
		/// An invalid language throws, but a script or region that fails its shape check is stored
		/// as null instead of throwing.
		/// </summary>
		public Locale(string languageTag, string scriptTag, string regionTag) {
			if (object.ReferenceEquals(languageTag, null)) {
				throw new ArgumentNullException("languageTag");
			}

			if (!IsValidLanguageTag(languageTag)) {
				throw new FormatException(string.Format("Invalid language tag format '{0}'", languageTag));
			}

			this.Language = languageTag;
			this.Script = IsValidScriptTag(scriptTag) ? scriptTag : null;
			this.Region = IsValidRegionTag(regionTag) ? regionTag : null;
			this.Raw = ComposeLocaleString(languageTag, scriptTag, regionTag);
		}

		public bool Equals(Locale other) {
			if (object.ReferenceEquals(null, other)) {
				return false;
			}

			if (object.ReferenceEquals(this, other)) {
				return true;
			}

			// A null subtag equals only another null subtag.
			return string.Equals(Language, other.Language, StringComparison.OrdinalIgnoreCase) && string.Equals(Script, other.Script, StringComparison.OrdinalIgnoreCase) && string.Equals(Region, other.Region, StringComparison.OrdinalIgnoreCase);
		}

		public override bool Equals(object obj) {
			if (object.ReferenceEquals(null, obj)) {
				return false;
			}

			if (object.ReferenceEquals(this, obj)) {
				return true;
			}

			if (obj.GetType() != this.GetType()) {
				return false;
			}

			return this.Equals((Locale) obj);
		}

		/// <summary>
		/// Uses the same OrdinalIgnoreCase comparer as Equals, so locales that compare equal also
		/// hash equally; unchecked lets the multiply-and-xor overflow wrap.
		/// </summary>
		public override int GetHashCode() {
			unchecked {
				int hashCode;
				hashCode = ((Language != null) ? StringComparer.OrdinalIgnoreCase.GetHashCode(Language) : 0);
				hashCode = ((hashCode * 397) ^ ((Script != null) ? StringComparer.OrdinalIgnoreCase.GetHashCode(Script) : 0));
				hashCode = ((hashCode * 397) ^ ((Region != null) ? StringComparer.OrdinalIgnoreCase.GetHashCode(Region) : 0));
				return hashCode;
			}
		}

		/// <summary>
		/// Always joins with hyphens, so Parse("zh_Hant_TW").ToString() gives "zh-Hant-TW" while
		/// Raw keeps the underscores.
		/// </summary>
		public override string ToString() {
			return ComposeLocaleString(Language, Script, Region);
		}

		public static Locale Parse(string s) {
			if (object.ReferenceEquals(s, null)) {
				throw new ArgumentNullException("s");
			}

			const char tagDelimiter = '-';
			const char underscore = '_';

			// An empty input yields a single empty part, which fails the language check and throws
			// FormatException.
			string[] parts = s.Split(new char[] {tagDelimiter, underscore});
			string languageTag = parts[0];

			if (!IsValidLanguageTag(languageTag)) {
				throw new FormatException(string.Format("Invalid language tag format '{0}'", languageTag));
			}

			string scriptTag = null;
			string regionTag = null;

			// Order does not matter: for "sr-RS-Latn", "RS" becomes the region and "Latn" the
			// script. Parts that match neither shape, or that repeat a subtag already found, are
			// skipped silently.
			for (int i = 1; i < parts.Length; i++) {
				string part = parts[i];

				if (scriptTag == null && IsValidScriptTag(part)) {
					scriptTag = part;
				} else if (regionTag == null && IsValidRegionTag(part)) {
					regionTag = part;
				}

				if (scriptTag != null && regionTag != null) {
					break;
				}
			}

			return new Locale(languageTag, scriptTag, regionTag, s);
		}

		/// <summary>
		/// Only FormatException is caught, so a null input still throws ArgumentNullException.
		/// </summary>
		public static bool TryParse(string s, out Locale locale) {
			try {
				locale = Parse(s);
				return true;
			} catch (FormatException e) {
				Logs.Add(e);
				locale = null;
				return false;
			}
		}

		private static bool IsValidLanguageTag(string s) {
			return !object.ReferenceEquals(s, null) && s.Length >= 2 && s.Length <= 8 && IsAlpha(s);
		}

		private static bool IsValidScriptTag(string s) {
			return !object.ReferenceEquals(s, null) && s.Length == 4 && IsAlpha(s);
		}

		private static bool IsValidRegionTag(string s) {
			// Accepts two letters ("US") or three digits ("419").
			return !object.ReferenceEquals(s, null) && ((s.Length == 2 && IsAlpha(s)) || (s.Length == 3 && IsNumeric(s)));
		}

		private static string ComposeLocaleString(string languageTag, string scriptTag, string regionTag) {
			// An empty language also throws here, not only a null one.
			if (string.IsNullOrEmpty(languageTag)) {
				throw new ArgumentNullException("languageTag");
			}

			const char tagDelimiter = '-';

			// For "sr", "Latn", "RS" this is 2 + 5 + 3 = 10, exactly the composed length.
			int capacity = languageTag.Length + ((scriptTag != null) ? 1 + scriptTag.Length : 0) + ((regionTag != null) ? 1 + regionTag.Length : 0);
			StringBuilder buffer = new StringBuilder(capacity);

			buffer.Append(languageTag);

			if (scriptTag != null) {
				buffer.Append(tagDelimiter).Append(scriptTag);
			}

			if (regionTag != null) {
				buffer.Append(tagDelimiter).Append(regionTag);
			}

			return buffer.ToString();
		}

		/// <summary>
		/// Returns true for an empty string; callers' length checks reject empty input before it
		/// matters.
		/// </summary>
		private static bool IsAlpha(string s) {
			for (int i = 0; i < s.Length; i++) {
				char ch = s[i];

				if (!((ch >= 'A' && ch <= 'Z') || (ch >= 'a' && ch <= 'z'))) {
					return false;
				}
			}

			return true;
		}

		private static bool IsNumeric(string s) {
			for (int i = 0; i < s.Length; i++) {
				char ch = s[i];

				if (ch < '0' || ch > '9') {
					return false;
				}
			}

			return true;
		}
	}
}
