using System;

namespace ER.Shared.RulesProcessor.Services
{
	/// <summary>
	/// One cached QR code: its text, the picture file and when it was made.
	/// </summary>
	public class CQRItemContainer
	{
		public string Text { get; set; }

		public string ImagePath { get; set; }

		public DateTime CreationTime { get; set; }
	}
}
