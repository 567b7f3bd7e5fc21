// Stand-in for the ThoughtWorks QR code encoder: the members the rules processor sets, with the
// encoding handed on to the QRCoder package.
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
	/// <summary>
	/// Encodes a text as a QR code picture of QRCodeScale pixels per module, without a quiet
	/// zone, so the picture is the module count times the scale wide (as CQRCodeSettings counts it).
	/// </summary>
	public class QRCodeEncoder
	{
		public enum ERROR_CORRECTION { L, M }

		/// <summary>
		/// QRCoder picks the most compact mode the text allows, so the mode set here is kept but
		/// does not change the code's content.
		/// </summary>
		public enum ENCODE_MODE { BYTE }

		public QRCodeEncoder()
		{
			QRCodeErrorCorrect = ERROR_CORRECTION.M;
			QRCodeEncodeMode = ENCODE_MODE.BYTE;
			QRCodeScale = 4;
		}

		public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

		public ENCODE_MODE QRCodeEncodeMode { get; set; }

		/// <summary>
		/// Pixels per module.
		/// </summary>
		public int QRCodeScale { get; set; }

		/// <summary>
		/// 1 to 40; zero or below lets the text's length choose. A text too long for the version
		/// throws.
		/// </summary>
		public int QRCodeVersion { get; set; }

		public Bitmap Encode(string strContent)
		{
			// The levels have the same names in both libraries.
			QRCodeGenerator.ECCLevel eccLevel = (QRCodeGenerator.ECCLevel)System.Enum.Parse(
				typeof(QRCodeGenerator.ECCLevel), QRCodeErrorCorrect.ToString());
			using (QRCodeGenerator generator = new QRCodeGenerator())
			using (QRCodeData data = generator.CreateQrCode(strContent, eccLevel, false, false,
				QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
			using (QRCoder.QRCode code = new QRCoder.QRCode(data))
			{
				return code.GetGraphic(QRCodeScale, Color.Black, Color.White, false);
			}
		}
	}
}
