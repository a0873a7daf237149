/*
 * Tracks an indication through Off, On and Acknowledged: Raise moves Off to On, Acknowledge moves
 * On to Acknowledged, and Clear returns any state to Off. Each call returns whether the state is
 * now On.
 */
namespace Common.Services.Errors
{
    public class AlertIndicationLogic
    {
        public bool Raise()
        {
            // Raising an acknowledged alert leaves it acknowledged, so it stays unindicated until
            // cleared.
            if (_state == AlertIndicationState.Off)
                _state = AlertIndicationState.On;

            return IsIndicate;
        }

        public bool Acknowledge()
        {
            if (AlertIndicationState.On == _state)
                _state = AlertIndicationState.Acknowledged;

            return IsIndicate;
        }

        public bool Clear()
        {
            _state = AlertIndicationState.Off;

            return IsIndicate;
        }

        public bool IsIndicate => _state == AlertIndicationState.On;

        private AlertIndicationState _state = AlertIndicationState.Off;
    }
}
