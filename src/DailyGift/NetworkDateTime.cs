/*
 * Reads the current UTC time from a daytime server (RFC 867) that answers with a NIST line:
 * "JJJJJ YY-MM-DD HH:MM:SS ...". Host and Port are settings, taken from DAYTIME_HOST and
 * DAYTIME_PORT when set.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace Assets.Scripts.DailyGift
{
    public static class NetworkDateTime
    {
        public static string Host = Environment.GetEnvironmentVariable("DAYTIME_HOST") ?? "localhost";
        public static int Port = int.Parse(Environment.GetEnvironmentVariable("DAYTIME_PORT") ?? "13");

        public static bool NetworkReachable
        {
            get { return Application.internetReachability != NetworkReachability.NotReachable; }
        }

        public static DateTime GetNistDateTime()
        {
            using (var client = new TcpClient(Host, Port))
            using (var reader = new StreamReader(client.GetStream()))
            {
                var fields = reader.ReadToEnd().Trim().Split(' ');
                return DateTime.ParseExact(fields[1] + " " + fields[2], "yy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            }
        }
    }
}
