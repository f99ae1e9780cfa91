/*
 * Holds a user record; GetUserFromJSON builds a new instance via JsonUtility, matching JSON keys
 * to these field names.
 */
using UnityEngine;

[System.Serializable]
public class UserInfo
{
    public string id;
    public string name;
    public string email;
    public string picture;
    public string user_role;
    public string api_token;
    public string created_at;
    public string updated_at;

    public UserInfo GetUserFromJSON(string json)
    {
        return JsonUtility.FromJson<UserInfo>(json);
    }
}
