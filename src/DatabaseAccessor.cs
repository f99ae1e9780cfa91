using System.IO;
using UnityEngine;
using SQLite4Unity3d;

/// <summary>
/// Reads words from the bundled database. On a phone streaming assets can't be opened in place, so
/// the file is copied to the persistent data path the first time and the copy is opened.
/// </summary>
public class DatabaseAccessor : MonoBehaviour
{
  public static DatabaseAccessor instance;
  private SQLiteConnection connection;

  void Awake(){

    instance = this;

    string path = Path.Combine(Application.persistentDataPath, Constants.database_name);
    if(Utilities.instance.GetDataCopied() != 1){
      File.Copy(Path.Combine(Application.streamingAssetsPath, Constants.database_name), path, true);
      Utilities.instance.SetDataCopied();
    }
    connection = new SQLiteConnection(path);
  }

  /// <summary>
  /// The item with that word and country, or null when there is none.
  /// </summary>
  public QRCodeItem GetQRItem(string word, string country)
  {
    return connection.Table<QRCodeItem>().Where(i => i.word == word && i.country == country).FirstOrDefault();
  }
}
