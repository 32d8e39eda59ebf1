/*
 * Turns an installed package's signing certificates into plain string records. GetApkSignatures
 * picks the signer list the platform offers, and AndroidSignatureToAppSignature parses each signer
 * as an X.509 certificate. Signers that are null or fail to parse are left out.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using Android.Content.PM;
using Android.OS;

namespace SystemInformation.Utilities
{
	public class SecurityUtilities
	{
		public class AppSignature
		{
			public string Format           { get; set; } = null;
			public string ValidFrom        { get; set; } = null;
			public string Expires          { get; set; } = null;
			public string Subject          { get; set; } = null;
			public string Issuer           { get; set; } = null;
			public string Serial           { get; set; } = null;
			public string KeyAlgorithm     { get; set; } = null;
		}

		/// <summary>
		/// Returns null for a null signature or for bytes the X509Certificate constructor rejects;
		/// the dates and the serial are the strings the certificate class formats.
		/// </summary>
		private static AppSignature AndroidSignatureToAppSignature( Signature signature )
		{
			if( signature != null )
			{
				try
				{
					using( var x509Certificate = new X509Certificate( signature.ToByteArray() ) )
					{
						return new AppSignature()
						{
							Format       = x509Certificate.GetFormat(),
							ValidFrom    = x509Certificate.GetEffectiveDateString(),
							Expires      = x509Certificate.GetExpirationDateString(),
							Subject      = x509Certificate.Subject,
							Issuer       = x509Certificate.Issuer,
							Serial       = x509Certificate.GetSerialNumberString(),
							KeyAlgorithm = x509Certificate.GetKeyAlgorithm()
						};
					}
				}
				catch( System.Exception )
				{
				}
			}

			return null;
		}

		public static List<AppSignature> GetApkSignatures( PackageInfo packageInfo )
		{
			// The list is never null; it is empty when packageInfo is null or no signer can be
			// read.
			var result = new List<AppSignature>( 1 );

			if( packageInfo != null )
			{
				IList<Signature> signatures = null;

				// From Android 9 (API 28) SigningInfo is tried first. If it gives null or throws,
				// or on older versions, the deprecated Signatures field is read instead.
				if( Build.VERSION.SdkInt >= BuildVersionCodes.P )
				{
					try
					{
						signatures = packageInfo.SigningInfo?.GetApkContentsSigners();
					}
					catch
					{
					}
				}

				if( signatures == null )
				{
					try
					{
						#pragma warning disable CS0618 // Type or member is obsolete
						signatures = packageInfo?.Signatures;
						#pragma warning restore CS0618 // Type or member is obsolete
					}
					catch
					{
					}
				}

				if( signatures != null )
				{
					foreach( var v in signatures )
					{
						var i = AndroidSignatureToAppSignature( v );

						if( i != null )
						{
							result.Add( i );
						}
					}
				}
			}

			return result;
		}
	}
}
