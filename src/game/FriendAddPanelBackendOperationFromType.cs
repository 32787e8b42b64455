namespace game
{
    /// <summary>Which list of the add-friend screen a friend request was made from.</summary>
    public enum FriendAddPanelBackendOperationFromType
    {
        FromTypeInvalid,
        FromTypeRecommended,
        FromTypeInvited,
    }
}
