namespace PM.Social
{
}
