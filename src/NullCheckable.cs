using UnityEngine;
/// <summary>
/// Lets instances be used directly as conditions, for example if (obj).
/// </summary>
public class NullCheckable

{

    /// <summary>
    /// defining implicit function , so objects of any custom class can be used to check immendiately if its null.

    /// </summary>
    public static implicit operator bool(NullCheckable o)
    {
        // This comparison uses the reference equality of object, so the implicit bool operator is
        // not called again.
        return o != null;
    }
}
