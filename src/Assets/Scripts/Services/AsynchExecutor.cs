/*
 * An empty component that only serves as a host for coroutines.
 */
using UnityEngine;

namespace Rendania.Services {
    public class AsynchExecutor : MonoBehaviour {
    }
}
