/*
 * Three consumable kinds; an unset field defaults to cookie, value 0.
 */
using UnityEngine;

public enum ConsumableType
{
    cookie,
    candy,
    pancake,
}
