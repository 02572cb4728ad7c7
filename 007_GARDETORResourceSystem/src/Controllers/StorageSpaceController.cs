/*
 * Tracks bytes reserved against an IStorage. FreeSpace is the storage's available space minus the
 * reservation. All updates to the reserved total go through Interlocked, so concurrent callers do
 * not lose each other's changes.
 */
using System;
using System.Threading;

namespace GARDETOR.ResourceSystem.Controllers
{
	public class StorageSpaceController : IStorageSpaceController
	{
		private readonly IStorage _storage;
		private long _reservedSpace;

		public long ReservedSpace
		{
			get { return Interlocked.Read(ref _reservedSpace); }
		}

		public long FreeSpace
		{
			get { return _storage.GetAvailableSpace() - this.ReservedSpace; }
		}

		public StorageSpaceController(IStorage storage)
		{
			if (storage == null)
			{
				throw new ArgumentNullException("storage");
			}

			_storage = storage;
		}

		/// <summary>
		/// Only reads FreeSpace; it reserves nothing.
		/// </summary>
		public bool CanReserve(long requiredSpace, out long freeSpace)
		{
			freeSpace = FreeSpace;
			return freeSpace >= requiredSpace;
		}

		public void Reserve(long space)
		{
			long current, updated;
			do
			{
				current = Interlocked.Read(ref _reservedSpace);
				// checked makes an overflowing sum throw OverflowException instead of wrapping.
				// The loop retries if another thread changed the total in the meantime.
				updated = checked(current + space);
			}
			while (Interlocked.CompareExchange(ref _reservedSpace, updated, current) != current);
		}

		public void Free(long space)
		{
			long current, updated;
			do
			{
				current = Interlocked.Read(ref _reservedSpace);
				// Clamped at zero: with 100 reserved, freeing 150 leaves 0.
				updated = Math.Max(0, current - space);
			}
			while (Interlocked.CompareExchange(ref _reservedSpace, updated, current) != current);
		}

		public void Clear()
		{
			Interlocked.Exchange(ref _reservedSpace, 0);
		}
	}
}
