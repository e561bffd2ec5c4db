/*
 * Plain data holder with a name string and integer fields xx, yy and zz.
 */
using UnityEngine;

public class BaseObj {

    public string name = string.Empty;
    public int xx, yy, zz;

    public BaseObj() {

    }
}
