// Stand-in for Firebase Analytics: prints each event.
using System;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        readonly string name;
        readonly object value;

        public Parameter(string parameterName, string parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public Parameter(string parameterName, double parameterValue)
        {
            name = parameterName;
            value = parameterValue;
        }

        public override string ToString()
        {
            return name + "=" + value;
        }
    }

    public static class FirebaseAnalytics
    {
        public static readonly string EventSpendVirtualCurrency = "spend_virtual_currency";
        public static readonly string ParameterItemName = "item_name";
        public static readonly string ParameterValue = "value";
        public static readonly string ParameterVirtualCurrencyName = "virtual_currency_name";

        static bool enabled = true;

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            FirebaseAnalytics.enabled = enabled;
        }

        public static void SetMinimumSessionDuration(TimeSpan timeSpan)
        {
        }

        public static void SetSessionTimeoutDuration(TimeSpan timeSpan)
        {
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (enabled)
                Debug.Log("Analytics event " + name + ": " + string.Join(", ", parameters.Select(p => p.ToString())));
        }
    }
}
