using UnityEngine;
using System.IO;
using System;
using System.Security.Cryptography;

/// <summary>
/// Escape toggles the pause menu; saves and loads the camera position as 12 encrypted bytes.
/// </summary>
public class GUI_Menu : MonoBehaviour {

	public bool showMenu = false;
	
	public Texture2D cursorTexture;
	
	
	/// <summary>
	/// Cursor starts hidden so it stays in step with the MouseLook toggle, which starts enabled.
	/// </summary>
	void Start(){ Screen.showCursor=false; }
	
	
	void Update () {
		
		if ( Input.GetKeyDown(KeyCode.Escape)) // Set Menu boolean with Keypress
		{
			// Menu flag, MouseLook and cursor must all flip together; if one starts out of step
			// they stay inverted.
			showMenu = !showMenu; 
			//Enables / Disables Mouse movement while the Menu is active
			camera.GetComponent<MouseLook>().enabled = 
				!camera.GetComponent<MouseLook>().enabled ;
			Screen.showCursor = !Screen.showCursor; // shows Cursor / Hides Cusor depending on the current Value
		} // If Escape ends
		
	} // Update ends
	
	
	
	
	void OnGUI () { // Very good comand that makes drawing User Interface with code really simple
		
						/*
						The user interface elements:
						
						Box creates a graphical box that we will render some GUI text on.
				
						Button creates a graphical, clickableButton that we can check for mouse clicks on.
						
						Label is used to display a basic string of text somewhere on the screen
						
			
						GUI.Box (Rect(10,10,110,120), "This is the menu"); creates a box of Size x Size at 
						the x,y axis's on the screen, that has a title.		
							
						*/
		
		if(showMenu){ // What is drawn when the Menu is active (showMenu)
		
			GUI.Box (new Rect(10,10,110,120), "Menu");
			
			if (GUI.Button (new Rect(20,40,90,20), "Save Game")) // The game gets Saved with this Button
			{ 
				Save ();
			}
			
			
			if (GUI.Button (new Rect(20,70,90,20), "Load Game")) //Gets the saved Location when Button clicked
			{ 
				Load ();			
			}
			
			
			
			if (GUI.Button (new Rect(20,100,90,20), "Exit Game")) // Exits the Game with this Button
			{ 
				Application.Quit();
			}
		} // What is drawn when the Menu is Active Ends.
	} // OnGUI Ends
	
	
	void Save () { // Saving Function
		// Relative path, so the file lands in the process working directory, overwritten on each
		// save.
		var fs = File.Create("saveData.gd");
		Vector3 pos = camera.transform.position;
		
		float[] position = new float[3];
		position[0] = pos.x;
		position[1] = pos.y;
		position[2] = pos.z;
		
		// Three floats at 4 bytes each give 12 bytes, the layout Load expects back.
		byte[] bytes = new byte[position.Length * 4];
		Buffer.BlockCopy(position, 0, bytes, 0 , bytes.Length);

		RijndaelManaged crypto = new RijndaelManaged();
		crypto.Padding = PaddingMode.PKCS7;
		crypto.Mode = CipherMode.CFB;
		crypto.KeySize = 256;
		// Rijndael with a 256-bit block needs a 32-byte IV, matching the 32 ASCII characters
		// given.
		crypto.BlockSize = 256;
		
		byte[] key = System.Text.Encoding.ASCII.GetBytes("PLACEHOLDER_KEY_0123456789ABCDEF"); // Randomised strings for encrypting and decrypting
		byte[] IV = System.Text.Encoding.ASCII.GetBytes("PLACEHOLDER_KEY_0123456789ABCDEF"); // It doesnt really matter what you write here
		
		var transform = crypto.CreateEncryptor(key, IV);
		var ms = new MemoryStream();
		var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write);
		cs.Write(bytes, 0, bytes.Length);
		// Flushing the final block adds the padding; without it the encrypted output is
		// incomplete.
		cs.FlushFinalBlock();
		
		
		// ToArray still works after the crypto stream closes; here neither stream is disposed.
		byte[] buffer = ms.ToArray();
		fs.Write(buffer, 0, buffer.Length);
		fs.Close();
	} // Save Ends
	
	
	
	
	void Load () // Loading Function
	{ 
		if (File.Exists("saveData.gd")) 
		{
			
			// Key, IV, mode, padding and block size must match Save exactly or decryption fails or
			// gives garbage.
			byte[] encryptedBytes = File.ReadAllBytes("saveData.gd");
			float[] posf = new float[3];
			byte[] decrypted = new byte[posf.Length * 4];
			
			RijndaelManaged crypto = new RijndaelManaged();
			crypto.Padding = PaddingMode.PKCS7;
			crypto.Mode = CipherMode.CFB;
			crypto.KeySize = 256;
			crypto.BlockSize = 256;
			
			byte[] key = System.Text.Encoding.ASCII.GetBytes("PLACEHOLDER_KEY_0123456789ABCDEF"); // Randomised strings for encrypting and decrypting
			byte[] IV = System.Text.Encoding.ASCII.GetBytes("PLACEHOLDER_KEY_0123456789ABCDEF"); // Its not that important the challenge that is important
			
			var transform = crypto.CreateDecryptor(key, IV);
			var ms = new MemoryStream(encryptedBytes);
			var cs = new CryptoStream(ms, transform, CryptoStreamMode.Read);
			
			// A single Read may return fewer than 12 bytes; the unread tail of the buffer stays
			// zero.
			cs.Read(decrypted, 0, decrypted.Length);
			Buffer.BlockCopy(decrypted, 0, posf, 0 , decrypted.Length);
			
			// Only position is restored; rotation and other state are left as they are.
			camera.transform.position = new Vector3(posf[0], posf[1], posf[2]);
	}// If the File Exist Statement Ends
	
} // Load Ends

}
