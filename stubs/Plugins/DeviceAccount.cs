// Stand-in for the account the phone is signed in with (its Google and Facebook account): none, unless the Player's --signed-in NAME
// names a local one, which the Play Game Services and Facebook stand-ins then sign in.
using System;
using System.Security.Cryptography;
using System.Text;

public static class DeviceAccount
{
	public static string Name;   // null: nobody is signed in on this device

	// The account's id, a number as the services' ids are (the same NAME gives the same id).
	public static string Id => (BitConverter.ToUInt64(SHA1.HashData(Encoding.UTF8.GetBytes(Name)), 0) >> 16).ToString();
}
