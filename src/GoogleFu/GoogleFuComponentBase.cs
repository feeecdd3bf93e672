/*
 * Base component with empty virtual hooks for adding one row of strings and for clearing, which
 * subclasses can override.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;

namespace GoogleFu {
		public class GoogleFuComponentBase : MonoBehaviour {

			public virtual void AddRowGeneric (List<string> input) {

			}

			public virtual void Clear () {

			}
		}
}
