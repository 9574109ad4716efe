/*
 * Platform-specific hooks for Amplitude events. They initialise with the API key and the user and
 * device ids, and set the user id and user properties. They also add platform fields to an event's
 * properties and turn those into a JSON string that SendEvent receives.
 */
using System.Collections.Generic;

public interface IAmplitudePlatformSpecific
{
    void        InitPlatformSpecific        (string aAPIKey, string aUserId, string aDeviceId);
    void        SetUserId                   (string aUserId);
    void        UpdateUserProperty          (string aProperty, object aValue);
    void        AddEventPropertiesPlatformSpecific(Dictionary<string, object> aProperties);
    string      GetJSONEventProperties      (string aEvent, Dictionary<string, object> aProperties);
    void        SendEvent                   (string aEvent, string aEventProperties);
}
