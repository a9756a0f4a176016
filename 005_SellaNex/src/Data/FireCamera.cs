/*
 * Plain data holder for a camera's IP address and port plus its numeric zone, cluster, panel,
 * block, point, camera and preset fields; it has no logic.
 */
namespace SellaNex.Data {
	public class FireCamera {
		public ulong Id;
		public string IpAddress;
		public int Port;
		public int Zone;
		public int Cluster;
		public int Panel;
		public int Block;
		public int Point;
		public int Camera;
		public int Preset;
	}
}
