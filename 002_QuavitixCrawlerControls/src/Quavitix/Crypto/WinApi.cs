namespace Quavitix.Crypto {
	using System;

	/// <summary>
	/// Each member is a single distinct bit, so values combine with | and no new member may reuse a
	/// bit.
	/// </summary>
	[Flags]
	internal enum WinTrustDataProvFlags : uint {
		UseIe4TrustFlag = 0x00000001,
		NoIe4ChainFlag = 0x00000002,
		NoPolicyUsageFlag = 0x00000004,
		RevocationCheckNone = 0x00000010,
		RevocationCheckEndCert = 0x00000020,
		RevocationCheckChain = 0x00000040,
		RevocationCheckChainExcludeRoot = 0x00000080,
		SaferFlag = 0x00000100, // Used by software restriction policies. Should not be used.
		HashOnlyFlag = 0x00000200,
		UseDefaultOsverCheck = 0x00000400,
        LifetimeSigningFlag =  0x00000800,     
        CacheOnlyUrlRetrieval =  0x00001000,       // Affects CRL retrieval and AIA retrieval     
        DisableMD2andMD4      =  0x00002000        // Win7 SP1+: Disallows use of MD2 or MD4 n the cert chain
	}

	/// <summary>
	/// Zero is Execute, so a default value reads as Execute.
	/// </summary>
	internal enum WinTrustDataUIContext : uint {
		Execute = 0x00000000,
		Install = 0x00000001
	}

	internal enum WinTrustDataStateAction : uint {
		Ignore = 0x00000000,
		Verify = 0x00000001,
		Close = 0x00000002,
		AutoCache = 0x00000003,
		AutoCacheFlush = 0x00000004
	}

	internal enum WinTrustDataUIChoice : uint {
		/// <summary>
		/// Numbering starts at 1, so a zeroed value matches no member here, as in
		/// WinTrustDataChoice.
		/// </summary>
		All = 1,
		None = 2,
		NoBad = 3,
		NoGood = 4
	}

	internal enum WinTrustDataRevocationChecks : uint {
		/// <summary>
		/// Zero is None, so a default value selects no revocation checking.
		/// </summary>
		None = 0x00000000,
		WholeChain = 0x00000001,
	}

	internal enum WinTrustDataChoice : uint {
		File = 0x00000001,
		Catalog = 0x00000002,
		Blob = 0x00000003,
		Signer = 0x00000004,
		Certificate = 0x00000005,
	}

	/// <summary>
	/// Backed by uint because failure codes exceed int: 0x800B0100 is 2148204800, above
	/// int.MaxValue 2147483647.
	/// </summary>
	internal enum WinVerifyTrustResult : uint {
		/// <summary>
		/// The verification action completed successfully.
		/// </summary>
		Success = 0x00000,
		/// <summary>
		/// The trust provider is not recognized on this system.
		/// </summary>
		ProviderUnknown = 0x800b0001,
		/// <summary>
		/// The trust provider does not support the specified action.
		/// </summary>
		ActionUnknown = 0x800b0002,
		/// <summary>
		/// The trust provider does not support the form specified for the subject.
        /// For example, you could receive this if support for certificate objects does not 
        /// exist, and you pass in a profile which hints that cert files should be handled.
		/// </summary>
		SubjectFormUnknown = 0x800B0003,
		/// <summary>
		/// The subject failed the specified verification action.
		/// </summary>
		SubjectNotTrusted = 0x800b0004,
		/// <summary>
		/// TRUST_E_NOSIGNATURE - File was not signed
		/// </summary>
		FileNotSigned = 0x800B0100,
		/// <summary>
		/// Trust for the subject was explicitly distrusted by the trust provider.
		/// </summary>
		SubjectExplicitlyDistrusted = 0x800B0111,
		/// <summary>
		/// The digest of the subject does not match its signature; the file may be corrupt or altered.
		/// </summary>
		SignatureOrFileCorrupt = 0x80096010,
		/// <summary>
		/// The signing certificate has expired.
		/// </summary>
		SubjectCertExpired = 0x800B0101,
		/// <summary>
		/// The signing certificate was revoked.
		/// </summary>
		SubjectCertificateRevoked = 0x800B010C,
	}
}
