/*
 * Starts loading every service in the list and counts their completion callbacks. The supplied
 * action runs once the count equals the list size.
 */
using System;
using System.Collections.Generic;

namespace Rendania.Services {
	public class ServicesLoader : IServicesLoader {
		private readonly Action onLoadingCompleted;
		private int loadedServices = 0;
		private readonly List<IService> toLoad = new List<IService>();

		public ServicesLoader(List<IService> toLoad, Action onLoadingCompleted) {
			this.toLoad = toLoad;
			this.onLoadingCompleted = onLoadingCompleted;
		}

		public void Load() {
			toLoad.ForEach(s => {
				s.Load(() => {
					// The list size is read as each callback fires, and completion is checked by
					// equality, so the action runs once when the last callback arrives. An empty
					// list never calls it.
					ServiceLoaded(toLoad.Count);
				});
			});
		}

		protected void ServiceLoaded(int servicesToLoad) {
			loadedServices += 1;
			if (loadedServices == servicesToLoad) {
				LoadingCompleted();
			}
		}

		protected void LoadingCompleted() {
			onLoadingCompleted();
		}
	}
}
