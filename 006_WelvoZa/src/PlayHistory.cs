/*
 * Play history model extended with a data index and a category.
 */
using WelvoZa;
using IxvoRa.Method;
using UnityEngine;
using Newtonsoft.Json;

public class PlayHistory : PlayHistoryModel
{
    public int dataIndex;

    public string category;
}
