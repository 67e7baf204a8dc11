/*
 * Five topping kinds; Blueberry is value 0 and the default.
 */
using UnityEngine;

public enum ToppingType {
    Blueberry,
    Chocolate,
    Raspberry,
    Strawberry,
    Cream
}
