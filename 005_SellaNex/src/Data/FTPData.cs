/*
 * Holds one FTP directory entry as read from JSON. The date and the object type stay as the raw
 * strings found under the "Date" and "Type" keys. The Date and Type properties convert those
 * strings on every access and write the converted form back when set.
 */
using Newtonsoft.Json;

namespace SellaNex.Data {
	public struct FTPData {
		public string User;
		public string Group;
		public uint Size;
		public string Name;
		[JsonProperty("Date")]
		private string dateStr;

		[JsonIgnore]
		public System.DateTime? Date {
			get => dateStr.FromCloudUTCTimeString();
			set => dateStr = value.ToCloudUTCTimeString();
		}

		public string Permissions;

		[JsonProperty("Type")]
		private string typeStr;

		[JsonIgnore]
		public FTPObjectType Type {
			get {
				switch (typeStr) {
					case "F":
						return FTPObjectType.FILE;
					case "D":
						return FTPObjectType.DIRECTORY;
					case "L":
						return FTPObjectType.SYMLINK;
					// Any code other than "F", "D" or "L", null included, reads as FILE.
					default:
						return FTPObjectType.FILE;
				}
			}
			// The setter writes the one-letter code, so the getter reads back the same type.
			set {
				switch (value) {
					case FTPObjectType.DIRECTORY:
						typeStr = "D";
						break;
					case FTPObjectType.SYMLINK:
						typeStr = "L";
						break;
					default:
						typeStr = "F";
						break;
				}
			}
		}
	}
}
