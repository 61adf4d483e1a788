/*
 * Unity tag names; the Systems field holds the tag System.
 */
using UnityEngine;

public class Tags {
	public static readonly string Untagged = "Untagged", Active = "Active", Player = "Player", Systems = "System";
}
