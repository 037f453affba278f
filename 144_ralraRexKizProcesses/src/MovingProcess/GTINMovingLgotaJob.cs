/*
 * Chains the moving steps for one document: send the moving event, save, accept and load the
 * codes, then save again, with a save as the error step. GetStartPosition picks where the job
 * begins for a given outer state. It returns position 2 for MovingConsignmentKizRegistered and
 * leaves every other state to the base rule.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.BaseProcesses;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.MovingProcess
{
    public class GTINMovingLgotaJob:GTINJob   
    {
        public GTINMovingLgotaJob( KizDocument doc ):base(doc)
        {
            AddMain( Kz.Task.Create<GTINRestSendTask>(doc, EKizOperation.OperationMoving, Kz.Task.Customize<GTINMovingLgotaFactory>(doc, EKizGo.GoMovingLgotaCheckEvent))); 
            AddMain( Kz.Task.Create<GTINRepoSaveTask>(doc));
            // The accept step uses a different operation and factory from the send step.
            AddMain( Kz.Task.Create<GTINRestAcceptTask>(doc, EKizOperation.OperationMovingIntroduction, Kz.Task.Customize<GTINMovingKizLoadFactory>( doc, EKizGo.GoMovingAcceptKiz )));
            AddMain( Kz.Task.Create<GTINRepoSaveTask>(doc));
            AddError(Kz.Task.Create<GTINRepoSaveTask>(doc)); 
        }


        protected override int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch( stateOuter)
            {
                case EKizStateOuter.MovingConsignmentKizRegistered:
                    return 2;
                default:
                    // All states other than MovingConsignmentKizRegistered use the base class
                    // rule.
                    return base.GetStartPosition(stateOuter);   
            }
        }
    }
}
