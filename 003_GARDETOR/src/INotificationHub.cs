/// <summary>
/// Notification hub.
/// Works from json
/// Fires event when it is updated 
/// Can be flushed only after allocator is completely filled.
/// When allocator is fileded it will be flushed automatically.
/// 
/// [{
///		"Arsenal": true,
///		"Batches": false,
///		"Playnow": true,
///		"Shop": true,
///		"Settings": false,
///		"WeaponSale": true
///	}, .. count of elements is 4
///	]
/// </summary>
public interface INotificationHub
{
	/// <summary>
	/// Flag elements of notification by notification target.
	/// </summary>
	/// <returns>The notification.</returns>
	/// <param name="notificationTarget">Notification target.</param>
	/// <typeparam name="T">Notification type that is use.</typeparam>
    IObservableElement<bool> HasNotification<T>(T notificationTarget);

    /// <summary>
    /// If some unflushed values exist it will be forced to send it to the server.
    /// After operation is complete it resends data.
    /// 
    /// May not issue reqest if nothing is dirty.
    /// </summary>
    void Flush();
}
