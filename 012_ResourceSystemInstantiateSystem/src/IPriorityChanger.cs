/*
 * Declares registration of one or many instantiate request handles, plus a parameterless Update
 * step.
 */
using System.Collections.Generic;

namespace ResourceSystem.InstantiateSystem
{
	public interface IPriorityChanger
	{
		void RegisterHandle(InstantiateRequestHandle handle);
        void RegisterHandles(IEnumerable<InstantiateRequestHandle> handle);
        void Update();
    }
}
