using UnityEngine;
using System;

/// <summary>
/// LocalNotificationServiceのアクセスクラス。
/// LocalNotificationServiceクラスプロジェクトのクラスを使って実行を行っています。
/// 実行にはLocalNotificationService.jarが必要です。
/// </summary>
public abstract class LocalNotificationService
{
    /// <summary>
    /// Lazily created singleton; the Android implementation is always the one created.
    /// </summary>
    private static LocalNotificationService me;

    //ローカルの通知サービスを登録します。
    //
    //引数
    // DateTime when  : いつアクション（通知）を発行するか
    // string message : アクション時に表示する通知メッセージ
    //
    //※アクションは24時間以内にお願いします
    //
    //戻り値
    // void
    //
    public abstract void RegisterLocalNotification(DateTime when, string message);

    //ローカルの通知サービスを削除します。
    //
    //戻り値
    // void
    //
    public abstract void ClearAllLocalNotifications();

    /// <summary>
    /// Creating the instance builds a Java object, so this should only be used where the Android
    /// Java helper is present.
    /// </summary>
    public static LocalNotificationService Instance
    {
        get
        {
            if (me == null)
            {
                me = new LocalNotificationAndroidService();
            }
            return me;
        }
    }
}
