/// <summary>
/// Encrypts by XORing each byte with a repeating key and with the running byte sum of the
/// ciphertext so far, then appends that final sum and the key index; decryption walks backward from
/// those two bytes and returns null unless both end at zero.
/// </summary>
public static class XorEncrypter {
	
	public static byte[] XorEncrypt (byte[] input, byte[] key) {
		if (key.Length >= 256) {
			UnityEngine.Debug.LogError ("Key size must be < 256.");
			return null;
		}
		byte offset = 0;
		int currentKey = 0;
		byte[] output = new byte[input.Length + 1 + 1];
		for (int i = 0;  i < input.Length;  i++) {
			output[i] = (byte)(input[i] ^ offset ^ key[currentKey]);
			offset += output[i];
			if (++ currentKey == key.Length) {
				currentKey = 0;
			}
		}
		output[output.Length - 2] = offset;
		output[output.Length - 1] = (byte)currentKey;
		return output;
	}
	
	public static byte[] XorDecrypt (byte[] input, byte[] key) {
		if (key.Length >= 256) {
			UnityEngine.Debug.LogError ("Key size must be < 256.");
			return null;
		}
		byte offset = input[input.Length - 2];
		int currentKey = input[input.Length - 1];
		byte[] output = new byte[input.Length - 1 - 1];
		for (int i = output.Length - 1;  i >= 0;  i--) {
			if (currentKey -- == 0) {
				currentKey = key.Length - 1;
			}
			// Subtracting the ciphertext byte restores the sum in use before byte i, since
			// encryption added it only after use.
			offset -= input[i];
			output[i] = (byte)(input[i] ^ offset ^ key[currentKey]);
		}
		if ((offset == 0) && (currentKey == 0)) {		// Only works if the input to this method is unmodified, but may catch some forms of tampering, nonetheless.
			return output;
		} else {
			return null;
		}
	}
}
