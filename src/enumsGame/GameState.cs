namespace enumsGame
{
    /// <summary>
    /// Drives GameManager.Update; DRAW, ENDROUND and START last only one frame each.
    /// </summary>
    public enum GameState 
    {
        /// <summary>
        /// Manda para tela de Sttrat e inicia um dos dois jogadores
        /// </summary>
        START, 
        /// <summary>
        /// Passa a vez para o player 1
        /// </summary>
        PLAYER_ONE_TURN,
        /// <summary>
        /// Passa a vez para o player dois
        /// </summary>
        PLAYER_TWO_TURN,
        /// <summary>
        /// Chama o evento de limpar as imagens
        /// em seguida coloca no estado start
        /// </summary>
        DRAW,
        /// <summary>
        /// Caso aconteça a vitoria ele ira incrementar o score do player
        /// ficara no estado acabou a rodada, limpara as imagens,
        /// chamar a funcção end e sortear o player para inicio da nova rodada
        /// </summary>
        ENDROUND,
        /// <summary>
        /// Acaba o timerde jogo vai para o end Game
        /// </summary>
        GAME_OVER,
    }
}
