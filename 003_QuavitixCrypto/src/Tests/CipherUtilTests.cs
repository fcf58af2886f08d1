/*
 * Checks the string cipher. Output is "E⁞" followed by Base64 of whole 8-byte blocks, and an empty
 * string stays empty. Decryption round-trips non-ASCII text, and text without the prefix comes
 * back unchanged.
 */
using System;
using NUnit.Framework;

namespace Quavitix.Crypto.Tests
{
	[TestFixture]
	class CipherUtilTests
	{
		[Test]
		public void EncryptStringGivesPrefixedBase64AndEmptyForEmpty()
		{
			string encrypted = CipherUtil.EncryptString("crawl me");

			Assert.That(encrypted, Does.StartWith("E⁞"));
			// The decoded cipher bytes come in whole 8-byte blocks.
			Assert.That(Convert.FromBase64String(encrypted.Substring(2)).Length % 8, Is.EqualTo(0));
			Assert.AreEqual("", CipherUtil.EncryptString(""));
			// Encrypted with the key of this assembly's config (appSettings CipherKey).
			Assert.AreEqual("E⁞6/M241JgAqGvwLZHHpOZ3g==", encrypted);
		}

		[Test]
		public void DecryptStringRoundTripsAndLeavesPlainTextAlone()
		{
			const string text = "Zażółć gęślą jaźń – proxy:8080";

			Assert.AreEqual(text, CipherUtil.DecryptString(CipherUtil.EncryptString(text)));
			Assert.AreEqual("not encrypted", CipherUtil.DecryptString("not encrypted"));
		}
	}
}
