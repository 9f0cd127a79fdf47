// Replacement for UnityScript's UnityScript.Lang.Array (not available here): an ordered, growable
// list of objects.
namespace UnityScript.Lang
{
	public class Array : System.Collections.ArrayList
	{
		public void Push (object value) { Add(value); }
		public int length { get { return Count; } }
	}
}
