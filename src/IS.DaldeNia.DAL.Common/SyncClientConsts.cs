/*
 * Holds process-wide timeouts: one minute for open, close and both ping directions, two hours for
 * send and receive. Any code can reassign them because they are not readonly.
 */
using System;

namespace IS.DaldeNia.DAL.Common
{
    public static class SyncClientConsts
    {
        public static TimeSpan OpenTimeout = TimeSpan.FromMinutes(1);
        public static TimeSpan CloseTimeout = TimeSpan.FromMinutes(1);
        public static TimeSpan SendTimeout = TimeSpan.FromHours(2);
        public static TimeSpan ReceiveTimeout = TimeSpan.FromHours(2);
        public static TimeSpan PingSendTimeout = TimeSpan.FromMinutes(1);
        public static TimeSpan PingReceiveTimeout = TimeSpan.FromMinutes(1);
    }
}
