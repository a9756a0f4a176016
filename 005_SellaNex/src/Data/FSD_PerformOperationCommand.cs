/*
 * Builds the payload for a perform-operation command from an operation and a PIN. Serialize writes
 * one byte for the operation, then the PIN's ASCII bytes; with the default "000000" PIN that is 7
 * bytes.
 */
using System.Text;

namespace SellaNex.Data
{
	public record FSD_PerformOperationCommand : IFSD_Command
	{
		private FSD_Address _address;
		private FSD_Operation _operation;
		private string _pin;

		public FSD_PerformOperationCommand()
		{
			_pin = "000000";
		}

		public FSD_Address Address
		{
			get => _address;
			set => _address = value;
		}

		public FSD_CommandType Command => FSD_CommandType.PERFORM_OPERATION;

		public FSD_Operation Operation
		{
			get => _operation;
			set => _operation = value;
		}

		public string PIN
		{
			get => _pin;
			set
			{
				var v = value ?? "";
				// Always six characters: null becomes "000000", "42" pads to "000042", and
				// "1234567" is cut to "123456".
				_pin = v.PadLeft(6, '0').Substring(0, 6);
			}
		}

		public byte[] Serialize()
		{
			byte opCode = (byte)Operation;
			byte[] passCode = Encoding.ASCII.GetBytes(PIN);

			int wOffset = 0;
			byte[] res = new byte[1 + passCode.Length];

			res[wOffset++] = opCode;
			foreach (byte b in passCode)
				res[wOffset++] = b;

			return res;
		}
	}
}
