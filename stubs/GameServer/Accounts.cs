// Stand-in for the game's account database: accounts (e-mail, password as the client sends it) and their characters, in memory for the server's life.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace GameServer
{
    internal sealed class Account
    {
        internal int Idx;                 // useridx / loginUidx
        internal string Email;
        internal string Password;         // what the client sends (lowercase-hex MD5 of the typed password), compared as is
        internal readonly List<Character> Characters = new List<Character>();
    }

    // One account's character on one channel (VoUdChannle on the client).
    internal sealed class Character
    {
        internal Account Account;
        internal int Idx;                 // owner player id: chdata idx, CHSelectResult uchidx, game-zone opid / Player.LOGIN PlayerID
        internal int ChannelId;
        internal string NickName = "";    // empty until ChannelSelect.CNick
        internal int HeroType;
        internal string SessionKey;       // sk / skey: the game-zone login password
        internal string FCode = "";
    }

    internal sealed class Accounts
    {
        readonly Dictionary<string, Account> byEmail = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Character> byKey = new Dictionary<string, Character>(StringComparer.Ordinal);
        int nextAccount = 1, nextCharacter = 1001;

        internal Account Find(string email) => email != null && byEmail.TryGetValue(email, out var a) ? a : null;
        internal Character BySessionKey(string key) => key != null && byKey.TryGetValue(key, out var c) ? c : null;

        internal Account Create(string email, string password)
        {
            var a = new Account { Idx = nextAccount++, Email = email, Password = password };
            byEmail[email] = a;
            return a;
        }

        // The account's character on that channel, made (without a nickname) if it has none yet.
        internal Character CharacterOn(Account a, int channelId)
        {
            var c = a.Characters.Find(x => x.ChannelId == channelId);
            if (c != null) return c;
            c = new Character { Account = a, Idx = nextCharacter++, ChannelId = channelId, SessionKey = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant() };
            a.Characters.Add(c);
            byKey[c.SessionKey] = c;
            return c;
        }

        // The character of that nickname (any channel), or null.
        internal Character ByNick(string nick)
        {
            foreach (var a in byEmail.Values)
                foreach (var c in a.Characters)
                    if (string.Equals(c.NickName, nick, StringComparison.OrdinalIgnoreCase)) return c;
            return null;
        }

        internal bool NickTaken(string nick, Character except)
        {
            foreach (var a in byEmail.Values)
                foreach (var c in a.Characters)
                    if (c != except && string.Equals(c.NickName, nick, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }
    }
}
