/*
 * Keeps two tables shared by all callers, since they are static: a height and a start Y value per
 * integer slot. Setters replace any earlier entry for the same slot. Getters return 0.1 for height
 * or 0.0 for start Y when a slot was never set, the same values the default getters return.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShoesHeightManager : MonoBehaviour {
    // 各鞋の高さを保持する
    static Dictionary<int, float> g_heightDic = new Dictionary<int, float>();
    static Dictionary<int, float> g_startYDic = new Dictionary<int, float>();

    //指定数字、指定高さで、鞋を登録
    public static void SetShoesHeight(int n, float fHeight) {
        // Removing before Add keeps Add from throwing on a duplicate key, so a repeated call
        // overwrites the old value.
        if (g_heightDic.ContainsKey(n)) {
            g_heightDic.Remove(n);
        }
        g_heightDic.Add(n, fHeight);
    }
    //指定数字、指定高さで、鞋を登録
    public static void SetStartHeight(int n, float fStartY) {
        if (g_startYDic.ContainsKey(n)) {
            g_startYDic.Remove(n);
        }
        g_startYDic.Add(n, fStartY);
    }

    //    指定persType番の高さを取得 
    public static float GetShoesHeightDictionary(int slot) {
        if (!g_heightDic.ContainsKey(slot)) {
            return (0.1f);
        }
        return (g_heightDic[slot]);
    }
    // デフォルト高さを取得
    public static float GetDefaultShoesHeight() {
        return (0.1f);
    }

    //    指定persType番の高さを取得 
    public static float GetStartYDictionary(int slot) {
        // For example, asking for slot 5 before it is set returns 0.0.
        if (!g_startYDic.ContainsKey(slot)) {
            return (0.0f);
        }
        return (g_startYDic[slot]);
    }
    // デフォルト高さを取得
    public static float GetDefaultStartY() {
        return (0.0f);
    }
}
