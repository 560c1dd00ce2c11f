/*
 * Holds the per-device line count that sizes the gain loops and arrays.
 */
namespace F16WGainWPF {
	public static class F16W {
		public const int LINES = 16;
	}
}
