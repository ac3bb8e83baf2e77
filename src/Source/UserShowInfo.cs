//玩家展示信息（好友、帖子等的基类）
public class UserShowInfo
{
}
