// The game server protocol's push-notification classes (SoldeLix keys 35 to 52 and the nested
// key 222). No client code reads their fields, so they stay empty: they exist so that every key
// of the model names a type.
namespace com.zenmerix.game.push
{
	public class Devices
	{
		public enum Type { }
	}
	public class Device { }
	public class DeviceType { }
	public class Notification { }
	public class PushToDevice { }
	public class Error { }
	public class RegisterPushObject { }
	public class PushObjectRegistration { }
	public class UnregisterPushObject { }
	public class PushObjectUnregistered { }
	public class EnablePushNotification { }
	public class PushRegistration { }
	public class PushContext { }
	public class SteamPushRegistration { }
	public class SteamPushContext { }
	public class TokenMessage { }
	public class InvalidTokenMessage { }
	public class TokenChangedMessage { }
}
