using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using HTTP;

public delegate void NMRequestCallback (WWW www);
