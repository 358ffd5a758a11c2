namespace ZendeNo
{
    /// <summary>
    /// Empty static class that holds no members.
    /// </summary>
    static class Todo
    {
	}
}
