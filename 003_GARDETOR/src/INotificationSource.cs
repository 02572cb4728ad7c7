using System;

/// <summary>
/// Description of source of notification targets.
/// </summary>
/// <typeparam name="T">Enum enedence is necessary or just enum</typeparam>
public interface
    INotificationSource<T>
{
	/// <summary>
	/// Notificates the element with notification target.
	/// </summary>
	/// <returns>The element.</returns>
	/// <param name="notificationTarget">Notification target.</param>
    IObservableElement<bool> HasNotification(T notificationTarget);
}
