/**
 * 拡張メソッド
 */
public static class StructToByte 
{
	/// <summary>
	/// Fills every element with value; an empty array is left unchanged.
	/// </summary>
	public static void set(this byte[] arr, byte value)
	{
		for (int i = 0; i < arr.Length; i++) {
			arr [i] = value;
		}
	}

	/// <summary>
	/// The byte is widened, so every element ends up between 0 and 255.
	/// </summary>
	public static void set(this int[] arr, byte value)
	{
		for (int i = 0; i < arr.Length; i++) {
			arr [i] = value;
		}
	}
}
