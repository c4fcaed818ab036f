namespace devx.ctrl
{
}
