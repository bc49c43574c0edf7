/*
 * Player-facing text in Chinese, Japanese or English: Pick asks TipsInfo for the language label of
 * the system language and returns the matching string, with English for any other label. Dialogue
 * maps a dialogue key to its line.
 */
using UnityEngine;

/// <summary>
/// 玩家看到的文字：中文、英文、日文，其他语言用英文
/// </summary>
public class Language
{
    static string Pick(string chinese, string english, string japanese)
    {
        // Only the language field of this TipsInfo is used.
        string l = new TipsInfo(0, 0, Application.systemLanguage).language;
        if (l == "中国")
            return chinese;
        if (l == "日本")
            return japanese;
        return english;
    }

    public static string PJToGetCoins()
    {
        return Pick("给个好评，送5个金币！", "Rate us and get 5 coins!", "評価して5コインをゲット！");
    }

    public static string PJToIfYouLike()
    {
        return Pick("喜欢的话，给个好评吧！", "If you like the game, please rate it!", "気に入ったら評価してね！");
    }

    public static string GetEachTipsText()
    {
        return Pick("看视频得金币，每个提示5个金币。", "Watch a video to get coins. Each hint costs 5 coins.", "動画を見てコインをゲット。ヒントは1つ5コイン。");
    }

    public static string ADNotReady()
    {
        return Pick("视频还没准备好，请稍后再试。", "The video is not ready yet. Please try again later.", "動画の準備ができていません。後でもう一度お試しください。");
    }

    //对话内容
    public static string Dialogue(string index)
    {
        switch (index)
        {
            case "photo":
                return Pick("照片里是我和狗狗，它到底去哪儿了？", "That's me and my dog in the photo. Where could he be?", "写真には私と犬が写っている。どこへ行ったんだろう？");
            case "j4":
                return Pick("证据都齐了，说个笑话我就放你走。", "You have all the evidence. Tell me a good joke and you may go.", "証拠はそろった。面白い冗談を言えば通してやろう。");
            case "JokeWrong":
                return Pick("一点都不好笑，再想想。", "That's not funny at all. Think again.", "全然面白くない。もう一度考えて。");
            case "JokeCorrect":
                return Pick("哈哈哈！好笑，你走吧。", "Ha ha ha! Good one. Off you go.", "はははは！面白い、行っていいよ。");
        }
        // Unknown keys come back unchanged, so a key without a line is shown as the key itself,
        // e.g. "photo2" displays "photo2".
        return index;
    }
}
