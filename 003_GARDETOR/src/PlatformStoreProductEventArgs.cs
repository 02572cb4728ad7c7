/*
 * Event data that names the platform store product an event concerns.
 */
using System;

public class PlatformStoreProductEventArgs : EventArgs
{
    public PlatformStoreProductEventArgs(string productId)
    {
        ProductId = productId;
    }

    public string ProductId { get; private set; }
}
