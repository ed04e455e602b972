/*
 * Resource kind and source enums, plus generic action delegates taking one or two arguments.
 */
using UnityEngine;

public enum PMNResourceType {texture, text_asset, mesh, other, music, sound}
public enum PMNResourcePlace {unity_resource, normal_file, url}

public delegate void PMNAction <T> (T t);
public delegate void PMNAction <T, K> (T t, K k);
