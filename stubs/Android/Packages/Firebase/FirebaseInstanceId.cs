// Stand-in for Xamarin.Firebase.Iid's FirebaseInstanceId: a random token per install, sender and
// scope, kept in the app's data folder until DeleteInstanceId. Getting a token needs the network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text.Json;
using Phone;

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        private const string FileName = "firebase-instance-id.json";
        private static readonly object Gate = new object();

        private FirebaseInstanceId() { }

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>Blocking; throws Java.IO.IOException when the phone has no network.</summary>
        public string GetToken(string authorizedEntity, string scope)
        {
            if (!PhoneState.Network)
                throw new Java.IO.IOException("SERVICE_NOT_AVAILABLE");
            lock (Gate)
            {
                var path = PhoneState.DataFile(FileName);
                var tokens = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                    : new Dictionary<string, string>();
                var key = authorizedEntity + "|" + scope;
                if (!tokens.TryGetValue(key, out var token))
                {
                    token = Random(11) + ":APA91b" + Random(134);
                    tokens[key] = token;
                    File.WriteAllText(path, JsonSerializer.Serialize(tokens));
                }
                return token;
            }
        }

        /// <summary>Forgets this install's tokens; the next GetToken makes a new one.</summary>
        public void DeleteInstanceId()
        {
            if (!PhoneState.Network)
                throw new Java.IO.IOException("SERVICE_NOT_AVAILABLE");
            lock (Gate)
                File.Delete(PhoneState.DataFile(FileName));
        }

        private static string Random(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-_";
            var text = new char[length];
            for (var i = 0; i < length; i++)
                text[i] = chars[RandomNumberGenerator.GetInt32(chars.Length)];
            return new string(text);
        }
    }
}
