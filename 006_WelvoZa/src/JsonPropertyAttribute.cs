/*
 * An attribute that only keeps the name string passed to it, in a private field.
 */
using System;
class JsonPropertyAttribute:Attribute
{
    string v;

    public JsonPropertyAttribute(string v)
    {
        this.v = v;
    }
}
