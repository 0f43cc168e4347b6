/*
 * A delegate type that takes one UnityEngine WWW object and returns nothing.
 */
using UnityEngine;

public delegate void NMRequestCallback (WWW www);
